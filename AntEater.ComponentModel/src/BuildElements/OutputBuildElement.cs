#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Output build element, which stores a task output
	/// </summary>
	[BuildElement("Output")]
	[Serializable()]
	public class OutputBuildElement : BuildElementBase
	{
		#region Fields

		private string _taskParameter;

		private string _propertyName;

		private string _itemName;

		private string _condition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OutputBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public OutputBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required attribute
		/// The name of the task output parameter.
		/// </summary>
		[BuildElementProperty("TaskParameter", true, BuildElementPropertyType.String)]
		[Description("Required attribute.\nThe name of the task output parameter.")]
		[Category("MsBuild")]
		public string TaskParameter {
			get {
				return _taskParameter;
			}
			set {
				if (_taskParameter != value) {
					_taskParameter = value;
					OnPropertyChanged("TaskParameter");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// The property that receives the value. Either PropertyName or ItemName is required.
		/// </summary>
		[BuildElementProperty("PropertyName", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe property that receives the value. Either PropertyName or ItemName is required.")]
		[Category("MsBuild")]
		public string PropertyName {
			get {
				return _propertyName;
			}
			set {
				if (_propertyName != value) {
					_propertyName = value;
					OnPropertyChanged("PropertyName");
				}
			}
		}

		/// <summary>
		/// Optional attribute
		/// The item that receives the value. Either PropertyName or ItemName is required.
		/// </summary>
		[BuildElementProperty("ItemName", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nThe item that receives the value. Either PropertyName or ItemName is required.")]
		[Category("MsBuild")]
		public string ItemName {
			get {
				return _itemName;
			}
			set {
				if (_itemName != value) {
					_itemName = value;
					OnPropertyChanged("ItemName");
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
			OutputBuildElement clone = base.Clone() as OutputBuildElement;
			clone._taskParameter = _taskParameter;
			clone._propertyName = _propertyName;
			clone._itemName = _itemName;
			clone._condition = _condition;

			return clone;
		}

		#endregion

		#endregion
	}
}
