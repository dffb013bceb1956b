/*
 * Declares a runtime service that builds a project supplied as a stream plus file name, for the
 * default target, one target or several, and reports success as a Boolean.
 */
using System;
using AntEater.ComponentModel;
using System.IO;

namespace AntEater.Runtime.Services.Building
{
	public interface IBuildingService : IRuntimeService 
	{
		String BuildEnginePath { get; set; }
		ExternalBuildPropertyCollection ExternalBuildProperties { get; }

		void RegisterLogger(IBuildingLogger logger);
		Boolean Build(Stream stream, String filename);
		Boolean Build(Stream stream, String filename, String target);
		Boolean Build(Stream stream, String filename, String[] targets);
	}
}
