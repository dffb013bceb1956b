using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel;

namespace AntEater.Runtime.Services.Transformation
{
	/// <summary>
	/// Defines an transformation error.
	/// </summary>
	public class TransformationError : Message
	{
		/// <summary>
		/// Includes an error that occured during transformation.
		/// </summary>
		/// <param name="text">The error text.</param>
		/// <param name="buildElement">The build element raised the error.</param>
		public TransformationError(string text, IBuildElement buildElement)
			: this(text, MessageType.Error, buildElement)
		{
		}
		/// <summary>
		/// Includes an error that occured during transformation.
		/// </summary>
		/// <param name="text">The error text.</param>
		/// <param name="type">The message type of this instance.</param>
		/// <param name="buildElement">The build element raised the error.</param>
		public TransformationError(string text, MessageType type, IBuildElement buildElement)
			: base(text, type, MessageCategory.Transformation, buildElement)
		{
		}
	}
}
