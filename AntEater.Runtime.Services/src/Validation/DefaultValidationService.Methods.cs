using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AntEater.ComponentModel.Validation;

namespace AntEater.Runtime.Services.Validation
{
	public partial class DefaultValidationService
	{
		/// <summary>
		/// Validates the target and everything it holds.
		/// </summary>
		/// <param name="target">The object to validate.</param>
		/// <returns>The faults found.</returns>
		public ReadOnlyCollection<ValidationResult> Validate(IValidatable target)
		{
			return Validate(target, null, null);
		}

		/// <summary>
		/// Validates the target and everything it holds, for a context.
		/// </summary>
		/// <param name="target">The object to validate.</param>
		/// <param name="context">The context each result is marked with.</param>
		/// <returns>The faults found.</returns>
		public ReadOnlyCollection<ValidationResult> Validate(IValidatable target, IValidatable context)
		{
			return Validate(target, context, null);
		}

		/// <summary>
		/// Validates the target and everything it holds, after earlier results.
		/// </summary>
		/// <param name="target">The object to validate.</param>
		/// <param name="results">Earlier results, which come first.</param>
		/// <returns>The earlier results and the faults found.</returns>
		public ReadOnlyCollection<ValidationResult> Validate(IValidatable target, ReadOnlyCollection<ValidationResult> results)
		{
			return Validate(target, null, results);
		}

		/// <summary>
		/// Validates the target and everything it holds, for a context, after earlier results.
		/// </summary>
		/// <param name="target">The object to validate.</param>
		/// <param name="context">The context each new result is marked with.</param>
		/// <param name="results">Earlier results, which come first.</param>
		/// <returns>The earlier results and the faults found.</returns>
		public ReadOnlyCollection<ValidationResult> Validate(IValidatable target, IValidatable context, ReadOnlyCollection<ValidationResult> results)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			List<ValidationResult> merged = results == null ? new List<ValidationResult>() : new List<ValidationResult>(results);
			foreach (ValidationResult result in target.Validate(true))
				merged.Add(new ValidationResult(result.Target, context, result.Message));

			return new ReadOnlyCollection<ValidationResult>(merged);
		}
	}
}
