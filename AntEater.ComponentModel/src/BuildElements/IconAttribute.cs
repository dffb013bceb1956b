#region Using Directives

using System;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Names the icon of a build element class: a manifest resource of the assembly of a type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class IconAttribute : Attribute
	{
		#region Fields

		Type _type;
		string _resourceName;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IconAttribute"/> class.
		/// </summary>
		/// <param name="type">A type of the assembly that holds the icon.</param>
		/// <param name="resourceName">The manifest resource name of the icon.</param>
		public IconAttribute(Type type, string resourceName)
		{
			_type = type;
			_resourceName = resourceName;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a type of the assembly that holds the icon.
		/// </summary>
		public Type Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the manifest resource name of the icon.
		/// </summary>
		public string ResourceName
		{
			get { return _resourceName; }
		}

		#endregion
	}
}
