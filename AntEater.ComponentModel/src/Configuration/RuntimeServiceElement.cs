#region Using Directives

using System.Configuration;

#endregion

namespace AntEater.ComponentModel.Configuration
{
	/// <summary>
	/// Names the class that serves an interface: its assembly and its full type name.
	/// </summary>
	public class RuntimeServiceElement : NamedElement
	{
		/// <summary>
		/// Gets the name of the assembly that holds the class.
		/// </summary>
		[ConfigurationProperty("assembly", IsRequired = true)]
		public string Assembly
		{
			get { return (string)this["assembly"]; }
		}

		/// <summary>
		/// Gets the full name of the class.
		/// </summary>
		[ConfigurationProperty("type", IsRequired = true)]
		public string Type
		{
			get { return (string)this["type"]; }
		}
	}
}
