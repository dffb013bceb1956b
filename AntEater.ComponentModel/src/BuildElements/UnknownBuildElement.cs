#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// An XML element AntEater does not know, kept as it is
	/// </summary>
	[BuildElement("Unknown", HasDynamicElementName = true)]
	[Serializable()]
	public class UnknownBuildElement : BuildElementBase
	{
		#region Fields

		private string _content;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public UnknownBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Element content
		/// The XML of the element.
		/// </summary>
		[BuildElementProperty("Content", false, BuildElementPropertyType.String)]
		[Description("Element content.\nThe XML of the element.")]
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
			UnknownBuildElement clone = base.Clone() as UnknownBuildElement;
			clone._content = _content;

			return clone;
		}

		#endregion

		#endregion
	}
}
