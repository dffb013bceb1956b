/*
 * Lets a build logger receive its context through one Initialize call.
 */
namespace AntEater.Runtime.Services.Building
{
	public interface IBuildingLogger
	{
		void Initialize(BuildingLoggerContext context);
	}
}
