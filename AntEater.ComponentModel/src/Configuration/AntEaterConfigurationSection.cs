#region Using Directives

using System.Configuration;

#endregion

namespace AntEater.ComponentModel.Configuration
{
	/// <summary>
	/// The section that names the class serving each runtime service and presenter interface.
	/// </summary>
	public class AntEaterConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Gets the runtime services, by interface name.
		/// </summary>
		[ConfigurationProperty("runtimeServices")]
		public RuntimeServiceElementCollection RuntimeServices
		{
			get { return (RuntimeServiceElementCollection)this["runtimeServices"]; }
		}

		/// <summary>
		/// Gets the presenters, by interface name.
		/// </summary>
		[ConfigurationProperty("presenters")]
		public RuntimeServiceElementCollection Presenters
		{
			get { return (RuntimeServiceElementCollection)this["presenters"]; }
		}
	}
}
