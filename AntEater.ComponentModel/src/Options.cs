#region Using Directives

using System;
using System.Runtime.InteropServices;

using AntEater.ComponentModel.Building;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// The settings of AntEater.
	/// </summary>
	[Serializable]
	public class Options
	{
		#region Fields

		string _buildEnginePath;
		BuildFileExtensionCollection _buildFileExtensions;
		BuildingLoggerVerbosity _buildLoggingVerbosity;
		bool _showImportedTargets;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Options"/> class with the defaults: the
		/// engine of the running framework, the five build file extensions and normal verbosity.
		/// </summary>
		public Options()
		{
			_buildEnginePath = RuntimeEnvironment.GetRuntimeDirectory();
			_buildFileExtensions = new BuildFileExtensionCollection();
			_buildFileExtensions.AddRange(new string[] { ".build", ".targets", ".csproj", ".vbproj", ".jsproj" });
			_buildLoggingVerbosity = BuildingLoggerVerbosity.Normal;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the directory of the MSBuild engine.
		/// </summary>
		public string BuildEnginePath
		{
			get { return _buildEnginePath; }
			set { _buildEnginePath = value; }
		}

		/// <summary>
		/// Gets the extensions that mark a build file.
		/// </summary>
		public BuildFileExtensionCollection BuildFileExtensions
		{
			get { return _buildFileExtensions; }
		}

		/// <summary>
		/// Gets or sets how much of a build is logged.
		/// </summary>
		public BuildingLoggerVerbosity BuildLoggingVerbosity
		{
			get { return _buildLoggingVerbosity; }
			set { _buildLoggingVerbosity = value; }
		}

		/// <summary>
		/// Gets or sets whether the targets of imported build files are listed for execution.
		/// </summary>
		public bool ShowImportedTargets
		{
			get { return _showImportedTargets; }
			set { _showImportedTargets = value; }
		}

		#endregion
	}
}
