/*
 * Maps the Choose build element to and from XML. Writing emits an element named by the element
 * type's BuildElementAttribute with no attributes, and passes the writer to OnGetChildElementsXml
 * between the start and end tags, so child output nests inside. Reading creates an empty
 * ChooseBuildElement and ignores the node's attributes, leaving children to the service's
 * recursive parse.
 */
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using System.Xml.XPath;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace AntEater.Runtime.Services.Transformation
{
    using Utilities = AntEater.ComponentModel.Utilities;
    [BuildElementTransformer(typeof(ChooseBuildElement), XPathNodeType.Element)]
    internal class ChooseTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ChooseTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            ChooseBuildElement chooseElement = buildElement as ChooseBuildElement;
            // Any other element type, or a type without BuildElementAttribute, writes nothing and
            // records no error.
            if (chooseElement != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);

                    OnGetChildElementsXml(chooseElement, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            // The node and the error list are not used here, so no error can come from reading a
            // Choose element.
            return buildFileDefinition.CreateNewBuildElement(typeof(ChooseBuildElement));
        }
        #endregion
    }
}
