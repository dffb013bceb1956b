#region Using

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AntEater.ComponentModel.Validation;

#endregion

namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// An XML comment
	/// </summary>
	[BuildElement("Comment")]
	[Serializable()]
	public class CommentBuildElement : BuildElementBase
	{
		#region Fields

		private string _text;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CommentBuildElement"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public CommentBuildElement(BuildFileDefinition context) : base(context)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Element content
		/// The text of the comment.
		/// </summary>
		[BuildElementProperty("Text", false, BuildElementPropertyType.String)]
		[Description("Element content.\nThe text of the comment.")]
		[Category("MsBuild")]
		public string Text {
			get {
				return _text;
			}
			set {
				if (_text != value) {
					_text = value;
					OnPropertyChanged("Text");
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
			CommentBuildElement clone = base.Clone() as CommentBuildElement;
			clone._text = _text;

			return clone;
		}

		#endregion

		#endregion
	}
}
