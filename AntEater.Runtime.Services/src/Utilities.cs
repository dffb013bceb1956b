namespace AntEater.Runtime.Services
{
	using Microsoft.Build.BuildEngine;

	/// <summary>
	/// Provides helper methods for Transformation.
	/// </summary>
	internal static class Utilities
	{
		#region Methods

		/// <summary>
		/// Gets the MSBuild <see cref="Project"/>.
		/// </summary>
		/// <param name="buildFileXml">The build file XML.</param>
		/// <param name="buildFilePath">The build file path.</param>
		/// <param name="buildEnginePath">The build engine path</param>
		/// <returns>A <see cref="Project"/> instance to interact with the MSBuild project.</returns>
		public static Project GetMSBuildProject(string buildFileXml, string buildFilePath, string buildEnginePath)
		{
			Engine engine = new Engine(buildEnginePath);
			Project project = new Project(engine);
			project.FullFileName = buildFilePath;
			project.LoadXml(buildFileXml);

			return project;
		}
		#endregion Methods
	}
}
