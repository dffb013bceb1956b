#region Using Directives

using System;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Gives a build element class its XML element name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class BuildElementAttribute : Attribute
	{
		#region Fields

		string _name;
		bool _hasDynamicElementName;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementAttribute"/> class.
		/// </summary>
		/// <param name="name">The XML element name, or a display name when the name is dynamic.</param>
		public BuildElementAttribute(string name)
		{
			_name = name;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the XML element name.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Gets or sets whether each element takes its XML name from the file, as properties, items and tasks do.
		/// </summary>
		public bool HasDynamicElementName
		{
			get { return _hasDynamicElementName; }
			set { _hasDynamicElementName = value; }
		}

		#endregion
	}
}
