/*
 * Maps the ItemGroup build element to and from XML, with Condition as its only attribute. The
 * class attribute names ItemTransformer as the child transformer, and the service passes this
 * transformer's type along when it parses the group's children. Writing emits Condition only when
 * non-empty and then the children; reading copies Condition and ignores every other attribute. No
 * error is ever added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.XPath;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    using Utilities = AntEater.ComponentModel.Utilities;
    [BuildElementTransformer(typeof(ItemGroupBuildElement),
        XPathNodeType.Element,
        ChildBuildElementTransformer = typeof(ItemTransformer))]
    internal class ItemGroupTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ItemGroupTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            ItemGroupBuildElement itemGroup = buildElement as ItemGroupBuildElement;
            if (itemGroup != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);

                    // A null or empty Condition is omitted, so Condition="" read from a file is
                    // not written back.
                    if (!String.IsNullOrEmpty(itemGroup.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), itemGroup.Condition);
                    }

                    // Called after the attributes, because XmlWriter accepts attributes only
                    // before any element content.
                    OnGetChildElementsXml(itemGroup, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            ItemGroupBuildElement itemGroup = buildFileDefinition.CreateNewBuildElement(typeof(ItemGroupBuildElement)) as ItemGroupBuildElement;

            // Only the clone moves onto the attributes, so the service's navigator stays on the
            // element itself.
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        itemGroup.Condition = node.Value;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            return itemGroup;
        }
        #endregion
    }
}
