/*
 * Maps the OnError build element to and from XML, where ExecuteTargets is required and Condition
 * is optional. Target lists pass through BuildElementPropertyTransformationHelper in both
 * directions. Writing emits ExecuteTargets, then Condition, then the children; reading appends to
 * the new element's ExecuteTargets and reports when no usable target was found. Errors never stop
 * the work: the element is written or returned either way.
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
    [BuildElementTransformer(typeof(OnErrorBuildElement), XPathNodeType.Element)]
    internal class OnErrorTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OnErrorTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            OnErrorBuildElement onError = buildElement as OnErrorBuildElement;
            if (onError != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);

                    // A null ExecuteTargets gives null and an empty collection gives "", so both
                    // fall into the error branch below.
                    string targetList = BuildElementPropertyTransformationHelper.ListOfTargetsToXml(onError.ExecuteTargets);
                    if (!String.IsNullOrEmpty(targetList))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("ExecuteTargets"), targetList);
                    }
                    else
                    {
                        // The element is still written, only without ExecuteTargets.
                        errors.Add(new TransformationError("ExecuteTargets attribute isn't specified!", onError));
                    }

                    // Condition always follows ExecuteTargets, so the output attribute order is
                    // fixed whatever order the source file used.
                    if (!String.IsNullOrEmpty(onError.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), onError.Condition);
                    }

                    OnGetChildElementsXml(onError, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            OnErrorBuildElement onError = buildFileDefinition.CreateNewBuildElement(typeof(OnErrorBuildElement)) as OnErrorBuildElement;

            bool executeTargetsAttributeExists = false;
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("ExecuteTargets")))
                    {
                        // An empty value returns null, and a value of only separators such as ";;"
                        // returns a non-null collection built from no pieces, so both the null
                        // test and the Count test are needed before the flag is set.
                        TargetCollection targetCollection = BuildElementPropertyTransformationHelper.ListOfTargetsFromXml(node.Value, buildFileDefinition);
                        if (targetCollection != null)
                        {
                            if (targetCollection.Count > 0)
                            {
                                // Appended to the collection the new element already holds rather
                                // than replacing it.
                                onError.ExecuteTargets.AddRange(targetCollection);
                                executeTargetsAttributeExists = true;
                            }
                        }
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        onError.Condition = node.Value;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            // Covers both an absent attribute and one whose value gave no targets.
            if (!executeTargetsAttributeExists)
            {
                errors.Add(new TransformationError("ExecuteTargets attribute is missing!", onError));
            }

            return onError;
        }
        #endregion
    }
}
