#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// A metadata value of an item
	/// </summary>
	[BuildElement("ItemMetadata", HasDynamicElementName = true)]
	[Serializable()]
	public class ItemMetadataBuildElement : BuildElementBase
	{
		#region Fields

		private string _elementName;

		private string _value;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemMetadataBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ItemMetadataBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required attribute
		/// The name of the metadata, which is its XML element name.
		/// </summary>
		[BuildElementProperty("Name", true, BuildElementPropertyType.String, IsDynamicElementName = true)]
		[Description("Required attribute.\nThe name of the metadata, which is its XML element name.")]
		[Category("MsBuild")]
		public string ElementName {
			get {
				return _elementName;
			}
			set {
				if (_elementName != value) {
					_elementName = value;
					OnPropertyChanged("ElementName");
				}
			}
		}

		/// <summary>
		/// Element content
		/// The value of the metadata.
		/// </summary>
		[BuildElementProperty("Value", false, BuildElementPropertyType.String)]
		[Description("Element content.\nThe value of the metadata.")]
		[Category("MsBuild")]
		public string Value {
			get {
				return _value;
			}
			set {
				if (_value != value) {
					_value = value;
					OnPropertyChanged("Value");
				}
			}
		}

		#endregion

		#region Methods

		#region IValidatable Members

		/// <summary>
		/// Gets a value indicating whether this build element is valid.
		/// </summary>
		public override bool IsValid {
			get {
				return ValidateBuildElement(false).Count == 0;
			}
		}

		/// <summary>
		/// Validates the build element.
		/// </summary>
		/// <param name="recursive">Whether the child elements are validated too.</param>
		/// <returns>Returns a collection of validation results.</returns>
		public override ReadOnlyCollection<ValidationResult> Validate(bool recursive)
		{
			return ValidateBuildElement(recursive);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			ItemMetadataBuildElement clone = base.Clone() as ItemMetadataBuildElement;
			clone._elementName = _elementName;
			clone._value = _value;

			return clone;
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns a <see cref="string">String</see> that represents the current <see cref="Object">Object</see>.
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0} ({1})", base.ToString(), this.ElementName);
		}

		#endregion

		#endregion
	}
}
