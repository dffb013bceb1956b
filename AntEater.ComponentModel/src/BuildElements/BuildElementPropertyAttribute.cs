#region Using

using System;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Specifies that a member is a build element property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class BuildElementPropertyAttribute : Attribute
	{
		#region Fields

		private string _name;

		private bool _isRequired;

		private BuildElementPropertyType _type;

		private bool _isDynamicElementName;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		/// <value>The name.</value>
		public string Name {
			get {
				return _name;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this property is required
		/// </summary>
		/// <value><c>true</c> if this property is required; otherwise, <c>false</c>.</value>
		public bool IsRequired {
			get {
				return _isRequired;
			}
		}
		
		/// <summary>
		/// Gets the type of this property.
		/// </summary>
		/// <value>The type.</value>
		public BuildElementPropertyType Type {
			get {
				return _type;
			}
		}
		
		/// <summary>
		/// Specifies whether this attribute is a dynamic element name based on information
		/// contained within the <see cref="IBuildElement"/> object.
		/// </summary>
		/// <value><c>true</c> if this instance is a dynamic element name; otherwise, <c>false</c>.</value>
		public bool IsDynamicElementName {
			get {
				return _isDynamicElementName;
			}
			set {
				_isDynamicElementName = value;
			}
		}
		
		
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementPropertyAttribute"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		/// <param name="type">The variant type.</param>
		public BuildElementPropertyAttribute(string name, bool isRequired, BuildElementPropertyType type) {
			_name = name;
			_isRequired = isRequired;
			_type = type;
		}

		#endregion
	}
}
