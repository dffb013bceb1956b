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
	/// An item of an ItemGroup
	/// </summary>
	[ChildBuildElementType(typeof(ItemMetadataBuildElement))]
	[BuildElement("Item", HasDynamicElementName = true)]
	[Serializable()]
	public class ItemBuildElement : ContainerBuildElementBase
	{
		#region Fields

		private string _elementName;

		private string _include;

		private string _exclude;

		private string _condition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ItemBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required attribute
		/// The name of the item type, which is its XML element name.
		/// </summary>
		[BuildElementProperty("Name", true, BuildElementPropertyType.String, IsDynamicElementName = true)]
		[Description("Required attribute.\nThe name of the item type, which is its XML element name.")]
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
		/// Required attribute
		/// The files or wildcards included.
		/// </summary>
		[BuildElementProperty("Include", true, BuildElementPropertyType.String)]
		[Description("Required attribute.\nThe files or wildcards included.")]
		[Category("MsBuild")]
		public string Include {
			get {
				return _include;
			}
			set {
				if (_include != value) {
					_include = value;
					OnPropertyChanged("Include");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// The files or wildcards excluded.
		/// </summary>
		[BuildElementProperty("Exclude", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe files or wildcards excluded.")]
		[Category("MsBuild")]
		public string Exclude {
			get {
				return _exclude;
			}
			set {
				if (_exclude != value) {
					_exclude = value;
					OnPropertyChanged("Exclude");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// Condition to be evaluated.
		/// </summary>
		[BuildElementProperty("Condition", false, BuildElementPropertyType.Condition)]
		[Description("Optional attribute.\nCondition to be evaluated.")]
		[Category("MsBuild")]
		public string Condition {
			get {
				return _condition;
			}
			set {
				if (_condition != value) {
					_condition = value;
					OnPropertyChanged("Condition");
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
				return ValidateBuildElement(false).Count == 0 && AreChildElementsValid();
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
			ItemBuildElement clone = base.Clone() as ItemBuildElement;
			clone._elementName = _elementName;
			clone._include = _include;
			clone._exclude = _exclude;
			clone._condition = _condition;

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
