#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Import build element, which imports another build file
	/// </summary>
	[BuildElement("Import")]
	[Serializable()]
	public class ImportBuildElement : BuildElementBase
	{
		#region Fields

		private string _project;

		private string _condition;

		private RootBuildElement _importedRootBuildElement;

		private bool _loaded;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ImportBuildElement(BuildFileDefinition context) : base(context)
		{
			_importedRootBuildElement = (RootBuildElement)context.CreateNewBuildElement(typeof(RootBuildElement));
			_importedRootBuildElement.Parent = this;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required attribute
		/// The path of the imported build file.
		/// </summary>
		[BuildElementProperty("Project", true, BuildElementPropertyType.String)]
		[Description("Required attribute.\nThe path of the imported build file.")]
		[Category("MsBuild")]
		public string Project {
			get {
				return _project;
			}
			set {
				if (_project != value) {
					_project = value;
					OnPropertyChanged("Project");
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
		/// Gets the root of the elements read from the imported build file.
		/// </summary>
		[Browsable(false)]
		public IRootBuildElement ImportedRootBuildElement {
			get {
				return _importedRootBuildElement;
			}
		}

		/// <summary>
		/// Gets or sets whether the imported build file could be read.
		/// </summary>
		[Browsable(false)]
		public bool Loaded {
			get {
				return _loaded;
			}
			set {
				_loaded = value;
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
			ImportBuildElement clone = base.Clone() as ImportBuildElement;
			clone._project = _project;
			clone._condition = _condition;
			clone._importedRootBuildElement = _importedRootBuildElement.Clone() as RootBuildElement;
			clone._importedRootBuildElement.Parent = clone;
			clone._loaded = _loaded;

			return clone;
		}

		#endregion

		#endregion
	}
}
