/*
 * Declares the two-way contract each element transformer meets: writing a build element as XML and
 * reading one from an XPath node, with problems collected in an error list.
 */
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    /// <summary>
    /// Callback a transformer raises to have an element's children written into the same writer.
    /// </summary>
    internal delegate void GetChildElementsXml(IBuildElement element, XmlWriter writer);

	internal interface IBuildElementTransformer
	{
        event GetChildElementsXml GetChildElementsXml;
		void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors);
		IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors);
	}
}
