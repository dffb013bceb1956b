/*
 * Converts an MSBuild When element in both directions, keeping only its Condition attribute.
 * Writing requires a Condition, and an empty one is recorded as an error while the element is
 * still written; child elements are written in between through the children callback. Reading
 * ignores any attribute other than Condition and reports an error if Condition is absent.
 */
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Xml;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    [BuildElementTransformer(typeof(WhenBuildElement), XPathNodeType.Element)]
    class WhenTransformer : BuildElementTransformerBase
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public WhenTransformer(object context)
            : base(context)
        {
        }

        /// <summary>
        /// Writes nothing for elements that are not WhenBuildElement or that lack a
        /// BuildElementAttribute, so such input produces no error either.
        /// </summary>
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            WhenBuildElement element = buildElement as WhenBuildElement;

            if (element != null)
            {
                BuildElementAttribute elementAttribute = ComponentModel.Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (elementAttribute != null)
                {
                    writer.WriteStartElement(elementAttribute.Name);

                    if (!String.IsNullOrEmpty(element.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), element.Condition);
                    }
                    else
                    {
                        errors.Add(new TransformationError("Condition attribute isn't specified!", element));
                    }

                    // children
                    OnGetChildElementsXml(element, writer);

                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Always returns the new element, even without a Condition, so the caller gets the error
        /// alongside a usable node; unrecognised attributes are skipped.
        /// </summary>
        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            WhenBuildElement element = buildFileDefinition.CreateNewBuildElement(typeof(WhenBuildElement)) as WhenBuildElement;
            bool conditionAttributeFound = false;

            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        element.Condition = node.Value;
                        conditionAttributeFound = true;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            if (!conditionAttributeFound)
            {
                errors.Add(new TransformationError("Condition attribute is missing!", element));
            }

            return element;
        }
    }
}
