namespace AntEater.Runtime.Services
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.Reflection;
	using AntEater.ComponentModel.Configuration;

	/// <summary>
	/// Defines methods to request <see cref="IRuntimeService"/> implementations from.
	/// </summary>
	public class RuntimeServiceProvider : IServiceProvider
	{
		#region Fields

		private RuntimeServiceElementCollection _runtimeServiceConfiguration;
		private RuntimeServiceContext _context;
		private Dictionary<Type, IRuntimeService> _reusableRuntimeServices;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RuntimeServiceProvider"/> class.
		/// </summary>
		public RuntimeServiceProvider(RuntimeServiceContext context, RuntimeServiceElementCollection runtimeServiceConfiguration)
		{
			_context = context;
			_runtimeServiceConfiguration = runtimeServiceConfiguration;
			_reusableRuntimeServices = new Dictionary<Type, IRuntimeService>();
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the context.
		/// </summary>
		/// <value>The context.</value>
		public RuntimeServiceContext Context
		{
			get { return _context; }
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets the service object of a specificed type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>A <see cref="IRuntimeService"/>, or null if there is no implementation of the specified service.</returns>
		public object GetService(Type serviceType)
		{
			if (serviceType == null)
			{
				throw new ArgumentNullException("serviceType");
			}

			IRuntimeService runtimeService = null;

			// if service isn't reusable, create a new instance
			if (_reusableRuntimeServices.ContainsKey(serviceType))
			{
				runtimeService = _reusableRuntimeServices[serviceType];
			}
			else
			{
				// get configuration
				RuntimeServiceElement runtimeServiceConfiguration = _runtimeServiceConfiguration[serviceType.Name];
				if (runtimeServiceConfiguration == null)
				{
					return null;
				}

				// get service type
				Assembly assembly = Assembly.Load(runtimeServiceConfiguration.Assembly);
				Type type = assembly.GetType(runtimeServiceConfiguration.Type);
				if (type == null)
				{
					return null;
				}

				runtimeService = (IRuntimeService)Activator.CreateInstance(type);
				if (runtimeService != null)
				{
					// initialize context
					runtimeService.Initialize(this.Context);

					if (runtimeService.IsReusable)
					{
						_reusableRuntimeServices.Add(serviceType, runtimeService);
					}
				}
			}
			return runtimeService;
		}
		#endregion Methods
	}
}
