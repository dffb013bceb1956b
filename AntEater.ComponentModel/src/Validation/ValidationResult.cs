#region Using Directives

using System;

#endregion

namespace AntEater.ComponentModel.Validation
{
	/// <summary>
	/// A fault found by validation.
	/// </summary>
	[Serializable]
	public class ValidationResult
	{
		#region Fields

		IValidatable _target;
		IValidatable _context;
		string _message;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationResult"/> class.
		/// </summary>
		/// <param name="target">The object that is at fault.</param>
		/// <param name="context">The object the validation was asked for, or <c>null</c>.</param>
		/// <param name="message">What is wrong.</param>
		public ValidationResult(IValidatable target, IValidatable context, string message)
		{
			_target = target;
			_context = context;
			_message = message;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the object that is at fault.
		/// </summary>
		public IValidatable Target
		{
			get { return _target; }
		}

		/// <summary>
		/// Gets the object the validation was asked for, or <c>null</c>.
		/// </summary>
		public IValidatable Context
		{
			get { return _context; }
		}

		/// <summary>
		/// Gets what is wrong.
		/// </summary>
		public string Message
		{
			get { return _message; }
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Gets the message.
		/// </summary>
		public override string ToString()
		{
			return _message;
		}

		#endregion
	}
}
