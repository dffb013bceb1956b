#region Using Directives

using System.Configuration;

#endregion

namespace AntEater.ComponentModel.Configuration
{
	/// <summary>
	/// Configured classes, found by the name of the interface they serve.
	/// </summary>
	[ConfigurationCollection(typeof(RuntimeServiceElement))]
	public class RuntimeServiceElementCollection : ConfigurationElementCollection
	{
		/// <summary>
		/// Gets the entry for an interface name, or <c>null</c>.
		/// </summary>
		/// <param name="name">The name of the interface.</param>
		public new RuntimeServiceElement this[string name]
		{
			get { return (RuntimeServiceElement)BaseGet(name); }
		}

		/// <summary>
		/// Creates an empty entry.
		/// </summary>
		protected override ConfigurationElement CreateNewElement()
		{
			return new RuntimeServiceElement();
		}

		/// <summary>
		/// Gets the name of an entry.
		/// </summary>
		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((RuntimeServiceElement)element).Name;
		}
	}
}
