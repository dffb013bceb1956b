using System.Windows.Forms;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Base for views: a control that a host embeds through <see cref="Surface"/>.
	/// </summary>
	public class ViewBase : UserControl
	{
		/// <summary>
		/// Gets the control a host embeds.
		/// </summary>
		public Control Surface
		{
			get { return this; }
		}

		/// <summary>
		/// When overridden, binds the view to the runtime.
		/// </summary>
		/// <param name="context">The context.</param>
		public virtual void Initialize(PresenterContext context)
		{
		}
	}
}
