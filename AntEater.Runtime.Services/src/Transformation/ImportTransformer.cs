/*
 * Converts an MSBuild Import element in both directions and, while reading, also loads the
 * imported file itself. When reading, the Project attribute is recorded and then resolved by
 * letting the MSBuild engine evaluate the whole host document, so property references in the path
 * are expanded. The matching import's evaluated path is loaded as XML and passed back through the
 * transformation service, and the resulting elements become children of the import's root build
 * element. Errors and warnings go into the shared error list instead of being thrown, so a bad
 * import still leaves an element in the tree.
 */
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Xml;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using System.Globalization;

namespace AntEater.Runtime.Services.Transformation
{
    /// <summary>
    /// The factory discovers this class through this attribute and maps ImportBuildElement to it.
    /// </summary>
    [BuildElementTransformer(typeof(ImportBuildElement), XPathNodeType.Element)]
    class ImportTransformer : BuildElementTransformerBase
    {
        /// <summary>
        /// The factory creates transformers through Activator with one context argument, so this
        /// single-object constructor has to remain.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ImportTransformer(object context)
            : base(context)
        {
        }

        /// <summary>
        /// Writes nothing for elements that are not ImportBuildElement or that lack a
        /// BuildElementAttribute; a missing Project still produces the element but records an
        /// error.
        /// </summary>
        public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
        {
            ImportBuildElement element = buildElement as ImportBuildElement;

            if (element != null)
            {
                BuildElementAttribute elementAttribute = ComponentModel.Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
                if (elementAttribute != null)
                {
                    writer.WriteStartElement(elementAttribute.Name);

                    if (!String.IsNullOrEmpty(element.Project))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Project"), element.Project);
                    }
                    else
                    {
                        errors.Add(new TransformationError("Project attribute isn't specified!", element));
                    }

                    if (!String.IsNullOrEmpty(element.Condition))
                    {
                        writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), element.Condition);
                    }

                    // children
                    OnGetChildElementsXml(element, writer);

                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Unrecognised attributes are ignored, and the element is returned even when errors were
        /// recorded.
        /// </summary>
        public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
        {
            ImportBuildElement element = buildFileDefinition.CreateNewBuildElement(typeof(ImportBuildElement)) as ImportBuildElement;
            bool projectAttributeFound = false;

            if (node.MoveToFirstAttribute())
            {
                do
                {
                    if (node.Name.Equals(GetBuildElementPropertyName("Project")))
                    {
                        element.Project = node.Value;
                        projectAttributeFound = true;

                        // The import is resolved as soon as the Project attribute is seen, so
                        // Condition may not be set on the element yet at that point.
                        bool success = TransformImportedProject(node, element.Project, element.ImportedRootBuildElement, errors, element, buildFileDefinition);
                        // Loaded stays false when resolution fails, and the failure is recorded as
                        // a warning rather than an error.
                        element.Loaded = success;

                        if (!success)
                        {
                            errors.Add( new TransformationError(String.Format(CultureInfo.CurrentCulture, "Could not load imported Build File. {0}", element.Project), MessageType.Warning, element) );
                        }
                    }
                    else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
                    {
                        element.Condition = node.Value;
                    }
                }
                while (node.MoveToNextAttribute());
            }

            if (!projectAttributeFound)
            {
                errors.Add(new TransformationError("Attribute Project is missing!", element));
            }

            return element;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private Boolean TransformImportedProject(XPathNavigator node, String projectPath, IRootBuildElement rootBuildElement, List<TransformationError> errors, IBuildElement parentElement, BuildFileDefinition buildFileDefinition)
        {
            Boolean success = false;
            TransformerContext context = Context;
            XmlToBuildElementTransformationService service = context.Service as XmlToBuildElementTransformationService;

            if (context != null && service != null)
            {
                // A clone is moved to the root so the caller's navigator, still positioned on the
                // attribute, keeps its place for MoveToNextAttribute.
                XPathNavigator clone = node.Clone();
                clone.MoveToRoot();

                // load the complete build file and fake the EvaluatedProjectPath attribute entry
                Microsoft.Build.BuildEngine.Project project = null;
                try
                {
                    // The whole host document is evaluated rather than just the import element,
                    // because properties defined elsewhere in it can appear in the import path.
                    project = Utilities.GetMSBuildProject(clone.OuterXml, context.BuildFilePath, service.BuildEnginePath);
                }
                catch (Exception exc)
                {
                    errors.Add(new TransformationError(String.Format(CultureInfo.CurrentCulture, "Could not load Build File with MSBuild Engine. BuildFilePath='{0}' BuildEnginePath='{1}' Exception='{2}' ", context.BuildFilePath, service.BuildEnginePath, exc.Message), parentElement));
                }

                if (project != null)
                {
                    String filePath = null;

                    // search for the evaluated import path
                    foreach (Microsoft.Build.BuildEngine.Import import in project.Imports)
                    {
                        // Matches the raw attribute text exactly, e.g.
                        // "$(MSBuildBinPath)\Microsoft.CSharp.targets", and takes the engine's
                        // expanded path from EvaluatedProjectPath.
                        if (import.ProjectPath == projectPath)
                        {
                            filePath = import.EvaluatedProjectPath;
                            break;
                        }
                    }

                    // check if file does actually exist
                    if (!String.IsNullOrEmpty(filePath))
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver set, external resources such as DTDs referenced by the
                        // imported file are not fetched.
                        doc.XmlResolver = null;

                        doc.Load(filePath);

                        // create a new transformer for handling this file!
                        TransformerContext newContext = new TransformerContext(service, filePath);
                        List<IBuildElement> importedElements = service.TransformBuildFile(doc.CreateNavigator(), errors, parentElement, buildFileDefinition, newContext);

                        // this is done for the Save method used during serialization
                        rootBuildElement.BuildFilePath = filePath;
                        rootBuildElement.ChildElements.AddRange(importedElements);
                        success = true;
                    }
                }
            }

            return success;
        }
    }
}
