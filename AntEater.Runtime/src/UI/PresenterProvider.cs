using System;
using System.Reflection;
using AntEater.ComponentModel.Configuration;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Creates the presenter that the configuration names for a presenter interface.
	/// </summary>
	public class PresenterProvider : IServiceProvider
	{
		private PresenterContext _context;
		private RuntimeServiceElementCollection _presenterConfiguration;

		/// <summary>
		/// Initializes a new instance of the <see cref="PresenterProvider"/> class.
		/// </summary>
		/// <param name="context">The context each presenter is initialized with.</param>
		/// <param name="presenterConfiguration">The configured presenters, by interface name.</param>
		public PresenterProvider(PresenterContext context, RuntimeServiceElementCollection presenterConfiguration)
		{
			_context = context;
			_presenterConfiguration = presenterConfiguration;
		}

		/// <summary>
		/// Creates and initializes a new presenter for a presenter interface.
		/// </summary>
		/// <param name="serviceType">The presenter interface.</param>
		/// <returns>The presenter, or <c>null</c> when none is configured.</returns>
		public object GetService(Type serviceType)
		{
			if (serviceType == null)
				throw new ArgumentNullException("serviceType");

			RuntimeServiceElement presenterConfiguration = _presenterConfiguration[serviceType.Name];
			if (presenterConfiguration == null)
				return null;

			Type type = Assembly.Load(presenterConfiguration.Assembly).GetType(presenterConfiguration.Type, true);
			IPresenter presenter = (IPresenter)Activator.CreateInstance(type);
			presenter.Initialize(_context);
			return presenter;
		}
	}
}
