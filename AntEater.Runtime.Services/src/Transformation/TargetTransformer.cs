/*
 * Maps the Target build element to and from XML. Name is required; DependsOnTargets, Inputs,
 * Outputs and Condition are optional, with DependsOnTargets passed through the semicolon-list
 * helper. Writing emits the attributes in that fixed order and then the children; reading matches
 * attributes by name in any order and reports a missing Name. The element is written or returned
 * even when an error is recorded.
 */
using System;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;

namespace AntEater.Runtime.Services.Transformation
{
    using Utilities = AntEater.ComponentModel.Utilities;
    [BuildElementTransformer(typeof(TargetBuildElement), XPathNodeType.Element)]
    internal class TargetTransformer : BuildElementTransformerBase
    {
        public TargetTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            TargetBuildElement target = buildElement as TargetBuildElement;
            if (target != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);
                    // An empty Name counts as missing here, though reading Name="" passes, so such
                    // a target reads cleanly but gives an error when written back.
                    if (!String.IsNullOrEmpty(target.Name))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Name"), target.Name);
                    }
                    else
                    {
                        // The element is still written, only without a Name attribute.
                        errors.Add(new TransformationError("Name attribute isn't specified!", target));
                    }

                    // A null or empty DependsOnTargets gives null or "", and the attribute is left
                    // out without error.
                    string targetList = BuildElementPropertyTransformationHelper.ListOfTargetsToXml(target.DependsOnTargets);
                    if (!String.IsNullOrEmpty(targetList))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("DependsOnTargets"), targetList);
                    }

                    if (!String.IsNullOrEmpty(target.Inputs))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Inputs"), target.Inputs);
                    }

                    if (!String.IsNullOrEmpty(target.Outputs))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Outputs"), target.Outputs);
                    }

                    if (!String.IsNullOrEmpty(target.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), target.Condition);
                    }

                    OnGetChildElementsXml(target, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            // The node is a clone of the service's navigator, so the attribute walk below leaves
            // the service's sibling walk intact.
            TargetBuildElement target = buildFileDefinition.CreateNewBuildElement(typeof(TargetBuildElement)) as TargetBuildElement;

            // Set when the Name attribute appears at all, whatever its value.
            bool hasNameAttribute = false;
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("Name")))
                    {
                        target.Name = node.Value;
                        hasNameAttribute = true;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("DependsOnTargets")))
                    {
                        // "A;B" gives the pieces "A" and "B", but "A; B" passes " B" with its
                        // leading space to the TargetCollection constructor, because Split does
                        // not trim.
                        TargetCollection targetCollection = BuildElementPropertyTransformationHelper.ListOfTargetsFromXml(node.Value, buildFileDefinition);
                        if (targetCollection != null)
                        {
                            // Appended to the new element's DependsOnTargets; a null result adds
                            // nothing.
                            target.DependsOnTargets.AddRange(targetCollection);
                        }
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Inputs")))
                    {
                        // Inputs, Outputs and Condition are copied as they are, empty strings
                        // included, and are written back only when non-empty.
                        target.Inputs = node.Value;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Outputs")))
                    {
                        target.Outputs = node.Value;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        target.Condition = node.Value;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            if (!hasNameAttribute)
            {
                errors.Add(new TransformationError("Name attribute is missing!", target));
            }

            return target;
        }
        #endregion
    }
}
