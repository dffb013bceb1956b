/*
 * Maps the Output build element to and from XML. TaskParameter is required, and exactly one of
 * ItemName and PropertyName must be given. Writing and reading check these rules separately:
 * writing treats a null or empty value as absent, while reading counts an attribute as present
 * whatever its value. Breaches of a rule go to the errors list and never stop the output, so both
 * ItemName and PropertyName are still written when both are set.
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
    [BuildElementTransformer(typeof(OutputBuildElement), XPathNodeType.Element)]
    internal class OutputTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OutputTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            OutputBuildElement output = buildElement as OutputBuildElement;
            if (output != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    writer.WriteStartElement(buildElementAttribute.Name);

                    // An empty TaskParameter counts as missing on write, although reading
                    // TaskParameter="" raises no error.
                    if (!String.IsNullOrEmpty(output.TaskParameter))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("TaskParameter"), output.TaskParameter);
                    }
                    else
                    {
                        errors.Add(new TransformationError("TaskParameter attribute isn't specified!", output));
                    }

                    // These flags record which of the two names was actually written, for the
                    // either-or checks after both are handled.
                    bool itemNameExists = false;
                    bool propertyNameExists = false;

                    if (!String.IsNullOrEmpty(output.ItemName))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("ItemName"), output.ItemName);
                        itemNameExists = true;
                    }

                    if (!String.IsNullOrEmpty(output.PropertyName))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("PropertyName"), output.PropertyName);
                        propertyNameExists = true;
                    }

                    // Neither name set gives this error; both set gives the one below, after both
                    // attributes were already written; exactly one set gives no error.
                    if (!propertyNameExists && !itemNameExists)
                    {
                        errors.Add(new TransformationError("PropertyName and ItemName attribute are not specified! One of these is required.", output));
                    }

                    if (propertyNameExists)
                    {
                        if (itemNameExists)
                        {
                            errors.Add(new TransformationError("PropertyName and ItemName attribute are specified! Only one of these is allowed.", output));
                        }
                    }

                    // Condition comes after the name attributes and before the children, since
                    // XmlWriter needs every attribute before content.
                    if (!String.IsNullOrEmpty(output.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), output.Condition);
                    }

                    OnGetChildElementsXml(output, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            OutputBuildElement output = buildFileDefinition.CreateNewBuildElement(typeof(OutputBuildElement)) as OutputBuildElement;

            // The flags record whether each attribute appears in the source, not whether its value
            // is empty.
            bool taskParameterExists = false;
            bool itemNameExists = false;
            bool propertyNameExists = false;

            if (node.MoveToFirstAttribute())
            {
                do
                {
                    // Attributes are matched by name in any order; unknown ones are skipped
                    // without error.
                    if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        output.Condition = node.Value;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("TaskParameter")))
                    {
                        output.TaskParameter = node.Value;
                        taskParameterExists = true;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("PropertyName")))
                    {
                        output.PropertyName = node.Value;
                        propertyNameExists = true;
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("ItemName")))
                    {
                        output.ItemName = node.Value;
                        itemNameExists = true;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            // A missing TaskParameter is reported, but the element is still returned with the
            // other attributes filled in.
            if (!taskParameterExists)
            {
                errors.Add(new TransformationError("TaskParameter attribute is missing!", output));
            }

            // Worked case: TaskParameter="X" ItemName="A" PropertyName="" reads with the
            // both-present error, yet writing that element back raises no error and drops
            // PropertyName because its value is empty.
            if (!propertyNameExists && !itemNameExists)
            {
                errors.Add(new TransformationError("PropertyName and ItemName attribute are missing! One of these is required.", output));
            }

            // At most one of the two either-or errors is added, because the flags cannot be both
            // false and both true.
            if (propertyNameExists)
            {
                if (itemNameExists)
                {
                    errors.Add(new TransformationError("PropertyName and ItemName attribute are present! Only one of these is allowed.", output));
                }
            }

            return output;
        }
        #endregion
    }
}
