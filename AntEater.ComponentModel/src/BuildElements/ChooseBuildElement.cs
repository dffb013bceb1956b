#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// Choose build element
	/// </summary>
	[ChildBuildElementType(typeof(WhenBuildElement))]
	[ChildBuildElementType(typeof(OtherwiseBuildElement), 1)]
	[BuildElement("Choose")]
	[Serializable()]
	public class ChooseBuildElement : ContainerBuildElementBase
	{
		#region Fields

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ChooseBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public ChooseBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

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
			return base.Clone();
		}

		#endregion

		#endregion
	}
}
