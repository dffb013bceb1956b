/*
 * Declares a runtime service that turns a build file definition back into XML, given the build
 * file path.
 */
using System;
using AntEater.ComponentModel;

namespace AntEater.Runtime.Services.Transformation
{
	public interface IBuildElementToXmlTransformationService : IRuntimeService
	{
		BuildElementToXmlTransformationResult Transform(BuildFileDefinition source, String buildFilePath);
	}
}
