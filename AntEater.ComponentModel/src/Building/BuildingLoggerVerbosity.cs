namespace AntEater.ComponentModel.Building
{
	/// <summary>
	/// How much of a build a logger writes, from the least to the most.
	/// </summary>
	public enum BuildingLoggerVerbosity
	{
		/// <summary>Only the start and the end of the build.</summary>
		Quiet,
		/// <summary>Projects, errors, warnings and important messages.</summary>
		Minimal,
		/// <summary>Targets and normal messages too.</summary>
		Normal,
		/// <summary>Tasks and unimportant messages too.</summary>
		Detailed,
		/// <summary>Every event.</summary>
		Diagnostic
	}
}
