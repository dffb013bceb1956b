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
	/// A task run by a target
	/// </summary>
	[ChildBuildElementType(typeof(OutputBuildElement))]
	[BuildElement("Task", HasDynamicElementName = true)]
	[Serializable()]
	public class TaskBuildElement : ContainerBuildElementBase
	{
		#region Fields

		private string _elementName;

		private string _continueOnError;

		private string _condition;

		private BindingList<TaskParameter> _parameters;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TaskBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public TaskBuildElement(BuildFileDefinition context) : base(context)
		{
			_parameters = new BindingList<TaskParameter>();
			_parameters.ListChanged += new ListChangedEventHandler(ParametersListChanged);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required attribute
		/// The name of the task, which is its XML element name.
		/// </summary>
		[BuildElementProperty("Name", true, BuildElementPropertyType.String, IsDynamicElementName = true)]
		[Description("Required attribute.\nThe name of the task, which is its XML element name.")]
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
		/// Optional attribute
		/// Whether the build goes on when the task fails.
		/// </summary>
		[BuildElementProperty("ContinueOnError", false, BuildElementPropertyType.String)]
		[Description("Optional attribute.\nWhether the build goes on when the task fails.")]
		[Category("MsBuild")]
		public string ContinueOnError {
			get {
				return _continueOnError;
			}
			set {
				if (_continueOnError != value) {
					_continueOnError = value;
					OnPropertyChanged("ContinueOnError");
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

		/// <summary>
		/// Optional attribute
		/// The parameters passed to the task.
		/// </summary>
		[Description("Optional attribute.\nThe parameters passed to the task.")]
		[Category("MsBuild")]
		public BindingList<TaskParameter> Parameters {
			get {
				return _parameters;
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
			TaskBuildElement clone = base.Clone() as TaskBuildElement;
			clone._elementName = _elementName;
			clone._continueOnError = _continueOnError;
			clone._condition = _condition;
			foreach (TaskParameter parameter in _parameters) {
				clone._parameters.Add(parameter.Clone() as TaskParameter);
			}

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

		#region Event handlers

		private void ParametersListChanged(object sender, ListChangedEventArgs e)
		{
			OnPropertyChanged("Parameters");
		}

		#endregion
	}
}
