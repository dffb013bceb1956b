/*
 * Declares a runtime service that reads build file XML from a stream into build elements.
 */
using System;
using System.IO;

namespace AntEater.Runtime.Services.Transformation
{
	public interface IXmlToBuildElementTransformationService : IRuntimeService
	{
		XmlToBuildElementTransformationResult Transform(Stream source, String buildFilePath);
	}
}
