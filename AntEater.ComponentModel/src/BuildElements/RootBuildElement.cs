#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// The root of the element tree of one build file
	/// </summary>
	[ChildBuildElementType(typeof(ProjectBuildElement), 1)]
	[BuildElement("Root")]
	[Serializable()]
	public class RootBuildElement : ContainerBuildElementBase, IRootBuildElement
	{
		#region Fields

		private string _buildFilePath;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RootBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public RootBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the path of the build file the tree was read from.
		/// </summary>
		[Browsable(false)]
		public string BuildFilePath {
			get {
				return _buildFilePath;
			}
			set {
				_buildFilePath = value;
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
			RootBuildElement clone = base.Clone() as RootBuildElement;
			clone._buildFilePath = _buildFilePath;

			return clone;
		}

		#endregion

		#endregion
	}
}
