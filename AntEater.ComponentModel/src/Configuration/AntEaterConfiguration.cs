/*
 * AntEater runs inside a host program, so its configuration is not the host's own: it is the file
 * AntEater.config beside the AntEater assemblies.
 */
#region Using Directives

using System;
using System.Configuration;
using System.IO;

#endregion

namespace AntEater.ComponentModel.Configuration
{
	/// <summary>
	/// The configuration of AntEater, read from <see cref="FileName"/> beside its assemblies.
	/// </summary>
	public class AntEaterConfiguration
	{
		#region Fields

		/// <summary>
		/// The name of the configuration file.
		/// </summary>
		public const string FileName = "AntEater.config";

		/// <summary>
		/// The name of the section that holds the configuration.
		/// </summary>
		public const string SectionName = "antEater";

		AntEaterConfigurationSection _antEater;

		#endregion

		#region Constructors

		/// <summary>
		/// Reads the configuration file.
		/// </summary>
		public AntEaterConfiguration()
		{
			ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
			// The code base is where the assembly was loaded from, even when a test runner shadow-copies it.
			string assemblyPath = new Uri(typeof(AntEaterConfiguration).Assembly.CodeBase).LocalPath;
			fileMap.ExeConfigFilename = Path.Combine(Path.GetDirectoryName(assemblyPath), FileName);
			System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
			_antEater = (AntEaterConfigurationSection)configuration.GetSection(SectionName);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the AntEater section.
		/// </summary>
		public AntEaterConfigurationSection AntEater
		{
			get { return _antEater; }
		}

		#endregion
	}
}
