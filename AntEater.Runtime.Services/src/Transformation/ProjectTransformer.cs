/*
 * Maps the Project build element, the build file's outer element, to and from XML. Writing places
 * the element in the project's XmlNamespace, emits InitialTargets and DefaultTargets as semicolon
 * lists, then the children; reading records the element's namespace first and then fills both
 * target collections from attributes. Only a missing namespace is reported; both target lists are
 * optional.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.XPath;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    using Utilities = AntEater.ComponentModel.Utilities;
    [BuildElementTransformer(typeof(ProjectBuildElement), XPathNodeType.Element)]
    internal class ProjectTransformer : BuildElementTransformerBase
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ProjectTransformer(object context)
            : base(context)
        {
        }

        #region BuildElementTransformerBase implementation
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            ProjectBuildElement project = buildElement as ProjectBuildElement;
            if (project != null)
            {
                BuildElementAttribute buildElementAttribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (buildElementAttribute != null)
                {
                    // A missing namespace is reported, but writing goes on with the element
                    // anyway.
                    if (string.IsNullOrEmpty(project.XmlNamespace))
                    {
                        errors.Add(new TransformationError("Xml Namespace is not defined!", project));
                    }

                    writer.WriteStartElement(buildElementAttribute.Name, project.XmlNamespace);
                    // An absent or empty collection yields null or "", and the attribute is then
                    // omitted without error.
                    string targetList = BuildElementPropertyTransformationHelper.ListOfTargetsToXml(project.InitialTargets);
                    if (!string.IsNullOrEmpty(targetList))
                    {
                        // InitialTargets is always written before DefaultTargets, and both come
                        // before the children.
                        writer.WriteAttributeString(GetBuildElementPropertyName("InitialTargets"), targetList);
                    }

                    targetList = BuildElementPropertyTransformationHelper.ListOfTargetsToXml(project.DefaultTargets);
                    if (!string.IsNullOrEmpty(targetList))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("DefaultTargets"), targetList);
                    }

                    OnGetChildElementsXml(project, writer);

                    writer.WriteEndElement();
                }
            }
        }

        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            ProjectBuildElement project = buildFileDefinition.CreateNewBuildElement(typeof(ProjectBuildElement)) as ProjectBuildElement;

            // Read before MoveToFirstAttribute: once the navigator sits on an attribute,
            // NamespaceURI would give that attribute's namespace instead of the element's.
            project.XmlNamespace = node.NamespaceURI;
            if (string.IsNullOrEmpty(node.NamespaceURI))
            {
                errors.Add(new TransformationError("Xml Namespace is missing!", project));
            }

            // Namespace declarations are not attributes to an XPathNavigator, so xmlns never
            // appears in this loop; other unrecognised attributes are skipped.
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("InitialTargets")))
                    {
                        TargetCollection targetCollection = BuildElementPropertyTransformationHelper.ListOfTargetsFromXml(node.Value, buildFileDefinition);
                        // An empty value gives null and nothing is added; ";" gives a collection
                        // built from no pieces, so nothing is added either. Neither case is an
                        // error.
                        if (targetCollection != null)
                        {
                            // Appended to the element's existing InitialTargets collection rather
                            // than replacing it; DefaultTargets below works the same way.
                            project.InitialTargets.AddRange(targetCollection);
                        }
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("DefaultTargets")))
                    {
                        TargetCollection targetCollection = BuildElementPropertyTransformationHelper.ListOfTargetsFromXml(node.Value, buildFileDefinition);
                        if (targetCollection != null)
                        {
                            project.DefaultTargets.AddRange(targetCollection);
                        }
                    }
                }
                while (node.MoveToNextAttribute());
            }

            return project;
        }
        #endregion
    }
}
