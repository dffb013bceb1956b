using AntEater.ComponentModel.Validation;

namespace AntEater.Runtime.Services.Validation
{
	public partial class DefaultValidationService : RuntimeServiceBase, IValidationService
	{
	}
}
