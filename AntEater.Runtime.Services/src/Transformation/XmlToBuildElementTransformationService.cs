/*
 * Turns an XML build file into an AntEater build element tree. Transform loads the stream into an
 * in-memory XPathDocument and hands the root navigator to a recursive walk. At each node the
 * factory is asked for a transformer by node name, node type and the parent's transformer type;
 * that transformer builds the element, and the walk then descends into the node's children. Errors
 * from every transformer collect in one shared list, returned together with the definition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    /// <summary>
    /// XmlToBuildElementTransformation transform xml file to AntEater object model.
    /// </summary>
    public class XmlToBuildElementTransformationService : RuntimeServiceBase, IXmlToBuildElementTransformationService
    {
        #region RuntimeServiceBase implementation.
        /// <summary>
        /// Gets whether this instance of <see cref="RuntimeServiceBase"/> can be reused.
        /// </summary>
        public override bool IsReusable
        {
            get { return false; }
        }
        #endregion RuntimeServiceBase implementation.


        /// <summary>
        /// Gets full path to Microsoft Build Engine.
        /// </summary>
        public string BuildEnginePath
        {
            get { return this.Context.Options.BuildEnginePath; }
        }

        #region Public methods.
        /// <summary>
        /// Transforms xml build file to AntEater object model.
        /// </summary>
        /// <param name="source">The stream which wraps xml build file.</param>
        /// <param name="buildFilePath">The build file path.</param>
        /// <returns>The instance of <see cref="XmlToBuildElementTransformationResult"/>.</returns>
        public XmlToBuildElementTransformationResult Transform(Stream source, string buildFilePath)
        {
            //Create transfomer context
            TransformerContext transformerContext = new TransformerContext(this, buildFilePath);
            BuildFileDefinition buildFileDefinition = new BuildFileDefinition(buildFilePath);
            List<TransformationError> errors = new List<TransformationError>();

            //Traverse xml
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Prohibit makes a DOCTYPE declaration throw an XmlException, and the null resolver
            // stops external resources from being fetched; no parse exception is caught here, so
            // malformed input leaves Transform as an exception.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            // CloseInput means disposing the reader also closes the caller's source stream.
            readerSettings.CloseInput = true;
            XPathDocument document;
            using (XmlReader reader = XmlReader.Create(source, readerSettings))
            {
                // XPathDocument reads the whole input, so the navigator stays usable after the
                // reader is disposed.
                document = new XPathDocument(reader);
            }
            XPathNavigator xpathNav = document.CreateNavigator();
            
            //Transform and add first level elements to Root
            buildFileDefinition.RootBuildElement.ChildElements.AddRange(TransformBuildFile(xpathNav, errors, null, buildFileDefinition, transformerContext));

            return new XmlToBuildElementTransformationResult(buildFileDefinition, errors);
        }

        /// <summary>
        /// Transforms the child elements of the given node.
        /// </summary>
        internal List<IBuildElement> TransformBuildFile(XPathNavigator navigator, List<TransformationError> errors, IBuildElement parentElement, BuildFileDefinition buildFileDefinition, TransformerContext transformerContext)
        {
            return ParseNodeLevel(navigator, errors, parentElement, buildFileDefinition, null, transformerContext);
        }

        /// <summary>
        /// Recursevely parse xml nodes
        /// </summary>
        private List<IBuildElement> ParseNodeLevel(XPathNavigator navigator, List<TransformationError> errors, IBuildElement parentElement, BuildFileDefinition buildFileDefinition, Type parentTransformerType, TransformerContext transformerContext)
        {
            IBuildElement currentElement;
            List<IBuildElement> buildElements = new List<IBuildElement>();
            if (navigator.MoveToFirstChild())
            {
                do
                {
                    IBuildElementTransformer transformer = BuildElementTransformerFactory.GetTransformer(navigator.Name, navigator.NodeType, parentTransformerType, transformerContext);
                    // A node with no transformer, or whose transformer returns null, is skipped
                    // along with its whole subtree, because the recursion runs only for a created
                    // element.
                    if (transformer != null)
                    {
                        // Each transformer gets its own clone, so it can move onto attributes
                        // without taking the loop's navigator off the current sibling.
                        currentElement = transformer.GetBuildElement(navigator.Clone(), buildFileDefinition, errors);
                        if (currentElement != null)
                        {
                            if (parentElement != null)
                            {
                                IContainerBuildElement containerParentElement = parentElement as IContainerBuildElement;
                                if (containerParentElement != null)
                                {
                                    // Children are attached only to container parents; under a
                                    // parent that is not a container they are built and then lost,
                                    // because the recursive call's return value is ignored.
                                    containerParentElement.ChildElements.Add(currentElement);
                                }
                            }

                            buildElements.Add(currentElement);
                            // Example: for <Project><Target Name="B"/></Project> the top call
                            // returns only the project element, and the target reaches the project
                            // solely through ChildElements.Add in this recursive call. The current
                            // transformer's type becomes parentTransformerType for the children.
                            ParseNodeLevel(navigator.Clone(), errors, currentElement, buildFileDefinition, transformer.GetType(), transformerContext);
                        }
                    }
                } while (navigator.MoveToNext(XPathNodeType.All));
            }
            return buildElements;
        }
        #endregion
    }
}
