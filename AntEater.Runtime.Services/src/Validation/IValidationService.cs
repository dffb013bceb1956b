/*
 * Declares a runtime service that validates an IValidatable target, optionally with a context
 * object and an existing result collection, and returns the results as a read-only collection.
 */
using System.Collections.ObjectModel;
using AntEater.ComponentModel.Validation;

namespace AntEater.Runtime.Services.Validation
{
    public interface IValidationService : IRuntimeService
    {
        ReadOnlyCollection<ValidationResult> Validate(IValidatable target);
        ReadOnlyCollection<ValidationResult> Validate(IValidatable target, IValidatable context);
        ReadOnlyCollection<ValidationResult> Validate(IValidatable target, ReadOnlyCollection<ValidationResult> results);
        ReadOnlyCollection<ValidationResult> Validate(IValidatable target, IValidatable context, ReadOnlyCollection<ValidationResult> results);
    }
}
