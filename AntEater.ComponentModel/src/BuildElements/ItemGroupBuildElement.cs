#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// ItemGroup build element
	/// </summary>
	[ChildBuildElementType(typeof(ItemBuildElement))]
	[BuildElement("ItemGroup")]
	[Serializable()]
	public class ItemGroupBuildElement : ContainerBuildElementBase
	{
		#region Fields

		private string _condition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemGroupBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ItemGroupBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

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
			ItemGroupBuildElement clone = base.Clone() as ItemGroupBuildElement;
			clone._condition = _condition;

			return clone;
		}

		#endregion

		#endregion
	}
}
