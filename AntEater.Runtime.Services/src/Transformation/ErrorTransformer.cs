/*
 * Maps the Error build element to and from XML and checks that Text is present. Writing emits
 * Condition when non-empty and Text when non-null, then the children; reading walks the node's
 * attributes, copies Text and Condition, and reports a missing Text. In both directions a problem
 * goes to the errors list while the element is still written or returned, so callers get a partial
 * result together with its errors.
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
    [BuildElementTransformer(typeof(ErrorBuildElement),
        XPathNodeType.Element)]
    internal class ErrorTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ErrorTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            ErrorBuildElement errorElement = buildElement as ErrorBuildElement;
            if (errorElement != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);

                    if (!String.IsNullOrEmpty(errorElement.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), errorElement.Condition);
                    }

                    // Text is tested only for null, so an empty string is still written as
                    // Text="", whereas an empty Condition is left out.
                    if (errorElement.Text != null)
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Text"), errorElement.Text);
                    }
                    else
                    {
                        // The error is recorded but writing goes on, so the element comes out
                        // without a Text attribute.
                        errors.Add(new TransformationError("Text attribute isn't specified!", errorElement));
                    }

                    OnGetChildElementsXml(errorElement, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            ErrorBuildElement errorElement = buildFileDefinition.CreateNewBuildElement(typeof(ErrorBuildElement)) as ErrorBuildElement;

            bool textAttributeExists = false;
            // The navigator is a clone made by the service, so moving it onto attributes does not
            // disturb the caller's sibling walk; attributes other than Text and Condition are
            // ignored.
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("Text")))
                    {
                        errorElement.Text = node.Value;
                        // Presence counts, not content: Text="" sets the flag, so no error is
                        // raised, and writing that element back keeps the empty value because it
                        // is not null.
                        textAttributeExists = true;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        errorElement.Condition = node.Value;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            if (!textAttributeExists)
            {
                errors.Add(new TransformationError("Text attribute is missing!", errorElement));
            }

            return errorElement;
        }
        #endregion
    }
}
