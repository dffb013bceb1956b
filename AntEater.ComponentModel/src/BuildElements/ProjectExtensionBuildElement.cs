#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// ProjectExtensions build element, which holds XML that MSBuild ignores
	/// </summary>
	[BuildElement("ProjectExtensions")]
	[Serializable()]
	public class ProjectExtensionBuildElement : BuildElementBase
	{
		#region Fields

		private string _content;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectExtensionBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ProjectExtensionBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Element content
		/// The XML held.
		/// </summary>
		[BuildElementProperty("Content", false, BuildElementPropertyType.String)]
		[Description("Element content.\nThe XML held.")]
		[Category("MsBuild")]
		public string Content {
			get {
				return _content;
			}
			set {
				if (_content != value) {
					_content = value;
					OnPropertyChanged("Content");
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
			ProjectExtensionBuildElement clone = base.Clone() as ProjectExtensionBuildElement;
			clone._content = _content;

			return clone;
		}

		#endregion

		#endregion
	}
}
