using System;
using System.IO;

using Microsoft.Build.Framework;
using Microsoft.Build.BuildEngine;

using AntEater.ComponentModel.Building;
using AntEater.ComponentModel;
using Project = Microsoft.Build.BuildEngine.Project;

namespace AntEater.Runtime.Services.Building
{
	/// <summary>
	/// Implementation of the IBuildingService interface using Microsoft.Build.Engine (MSBuild) for the actual building.
	/// </summary>
	public class MSBuildBuildingService : RuntimeServiceBase, IBuildingService
	{
		private Engine _engine;
		private ExternalBuildPropertyCollection _externalBuildProperties;

		public MSBuildBuildingService()
		{
			_engine = new Engine();
			_externalBuildProperties = new ExternalBuildPropertyCollection();
		}
		/// <summary>
		/// Performs the initialization required for this instance, based on the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public override void Initialize(RuntimeServiceContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");

			base.Initialize(context);

			BuildEnginePath = context.Options.BuildEnginePath;

			IBuildingLogger logger = new MSBuildBuildingLogger();
			logger.Initialize(new BuildingLoggerContext(context.Output, context.Options.BuildLoggingVerbosity));

			RegisterLogger(logger);
		}
		/// <summary>
		/// Performs any cleanup required for the shutdown of this instance.
		/// </summary>
		public override void Shutdown()
		{
			_engine.UnregisterAllLoggers();
			_engine.UnloadAllProjects();
			base.Shutdown();
		}
		/// <summary>
		/// Instances of this service may not be reused.
		/// </summary>
		/// <value>The value of IsReusable will be false.</value>
		public override bool IsReusable
		{
			get { return false; }
		}
		/// <summary>
		/// Gets or sets the directory path of the build engine.
		/// </summary>
		/// <value>The directory path of the build engine. Will contain the path the version of MSBuild used for building.</value>
		public string BuildEnginePath
		{
			get { return _engine.BinPath; }
			set { _engine.BinPath = value; }
		}
		/// <summary>
		/// Gets the collection of external build properties, that will be evaluated during the Build operation.
		/// </summary>
		/// <value>The collection of external build properties.</value>
		public ExternalBuildPropertyCollection ExternalBuildProperties
		{
			get { return _externalBuildProperties; }
		}
		/// <summary>
		/// Registers an additional logger at this service. At least one logger is needed in order to create meaningfull build results.
		/// The actual output depends on the type and configuration of the logger registered.
		/// </summary>
		/// <param name="logger">The logger to add to the building lifecycle.</param>
		public void RegisterLogger(IBuildingLogger logger)
		{
			if (logger == null)
				throw new ArgumentNullException("logger");

			ILogger msBuildLogger = logger as ILogger;
			if (msBuildLogger == null)
				throw new ArgumentException("logger is not type of Microsoft.Build.Framework.ILogger.", "logger");

			_engine.RegisterLogger(msBuildLogger);
		}
		/// <summary>
		/// Builds using the specified stream to load the build file from. The filename is provided to use for logging purposes.
		/// </summary>
		/// <param name="stream">The stream to get the build data from.</param>
		/// <param name="filename">The filename used for logging.</param>
		/// <returns>True if the build was successfull; otherwise, false.</returns>
		public bool Build(Stream stream, string filename)
		{
			return Build(stream, filename, new string[] { });
		}
		/// <summary>
		/// Builds using the specified stream to load the build file from. The filename is provided to use for logging purposes.
		/// </summary>
		/// <param name="stream">The stream to get the build data from.</param>
		/// <param name="filename">The filename used for logging.</param>
		/// <param name="target">The name of the target to execute during the building process.</param>
		/// <returns>True if the build was successfull; otherwise, false.</returns>
		public bool Build(Stream stream, string filename, string target)
		{
			return Build(stream, filename, new string[] { target });
		}

		/// <summary>
		/// Builds using the specified stream to load the build file from. The filename is provided to use for logging purposes.
		/// </summary>
		/// <param name="stream">The stream to get the build data from.</param>
		/// <param name="filename">The filename used for logging.</param>
		/// <param name="targets">The names of the targets to execute during the building process.</param>
		/// <returns>True if the build was successfull; otherwise, false.</returns>
		public bool Build(Stream stream, string filename, string[] targets)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			if (filename == null)
				throw new ArgumentNullException("filename");

			if (targets == null)
				throw new ArgumentNullException("targets");

			bool success = false;

			Project project = new Project(_engine);
			project.FullFileName = filename;
			using (StreamReader reader = new StreamReader(stream))
			{
				project.Load(reader);
			}
			foreach (ExternalBuildProperty buildProperty in _externalBuildProperties)
			{
				project.GlobalProperties.SetProperty(buildProperty.Name, buildProperty.Value);
			}
			if (targets.Length > 0)
			{
				success = _engine.BuildProject(project, targets);
			}
			else
			{
				success = _engine.BuildProject(project);
			}
			return success;
		}
	}
}
