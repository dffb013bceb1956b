#region Using Directives

using System.Collections.ObjectModel;

#endregion

namespace AntEater.ComponentModel.Validation
{
	/// <summary>
	/// An object that can check itself.
	/// </summary>
	public interface IValidatable
	{
		/// <summary>
		/// Gets whether the object is valid.
		/// </summary>
		bool IsValid { get; }

		/// <summary>
		/// Validates the object.
		/// </summary>
		/// <param name="recursive">Whether the objects it holds are validated too.</param>
		/// <returns>One result for each fault found; empty when the object is valid.</returns>
		ReadOnlyCollection<ValidationResult> Validate(bool recursive);
	}
}
