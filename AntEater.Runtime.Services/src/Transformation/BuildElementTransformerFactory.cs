/*
 * Picks and creates the transformer object that converts one build element to XML or one XML node
 * to a build element. On first use it scans the executing assembly for subclasses of
 * BuildElementTransformerBase carrying BuildElementTransformerAttribute and files each one in up
 * to four lookup tables. Lookups by build element type go straight to one table. Lookups by XML
 * node try the parent transformer's declared child transformer, then the element name, then the
 * parent's fallback, and finally a fallback for the node type. Every transformer is created fresh
 * through Activator with the caller's context object, and null is returned when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Reflection;
using AntEater.ComponentModel;

namespace AntEater.Runtime.Services.Transformation
{
    internal static class BuildElementTransformerFactory
    {
        #region dictionaries
        /// <summary>
        /// Keyed by node type; filled only from attributes marked IsFallbackForXPathNodeType, so at
        /// most one transformer per node type.
        /// </summary>
        private static Dictionary<XPathNodeType, Type> _xPathNodeTypeFallbackTransformers;
        /// <summary>
        /// Keyed by fixed element name; transformers whose element name is dynamic are left out and
        /// can only be reached through a fallback.
        /// </summary>
        private static Dictionary<String, Type> _elementTransformers;
        /// <summary>
        /// Maps a build element type to its transformer; used when writing elements back to XML.
        /// </summary>
        private static Dictionary<Type, Type> _buildElementTransformers;
        /// <summary>
        /// Keyed by the type given in FallbackForChildElementsOf and looked up with the parent
        /// transformer type, so that attribute must name a transformer type.
        /// </summary>
        private static Dictionary<Type, Type> _elementFallbackTransformers;
        #endregion dictionaries

        #region dictionaries public
        public static Dictionary<XPathNodeType, Type> XPathNodeTypeFallbackTransformers
        {
            get 
            {
                // Any one table still being null triggers LoadTransformers, which rebuilds all
                // four tables at once.
                if (_xPathNodeTypeFallbackTransformers == null)
                {
                    LoadTransformers();
                }

                return _xPathNodeTypeFallbackTransformers; 
            }
        }

        public static Dictionary<String, Type> ElementTransformers
        {
            get 
            {
                if (_elementTransformers == null)
                {
                    LoadTransformers();
                }

                return _elementTransformers; 
            }
        }

        public static Dictionary<Type, Type> BuildElementTransformers
        {
            get 
            {
                if (_buildElementTransformers == null)
                {
                    LoadTransformers();
                }

                return _buildElementTransformers; 
            }
        }

        public static Dictionary<Type, Type> ElementFallbackTransformers
        {
            get 
            {
                if (_elementFallbackTransformers == null)
                {
                    LoadTransformers();
                }

                return _elementFallbackTransformers; 
            }
        }
        #endregion dictionaries public

        #region public methods
        /// <summary>
        /// Used for the element-to-XML direction; a type with no registered transformer yields null
        /// rather than an exception.
        /// </summary>
        public static IBuildElementTransformer GetTransformer(Type buildElementType, object transformerContext)
        {
            IBuildElementTransformer transformer = null;

            if (BuildElementTransformers.ContainsKey(buildElementType))
            {
                Type transformerType = BuildElementTransformers[buildElementType];
                transformer = Activator.CreateInstance(transformerType, transformerContext) as IBuildElementTransformer;
            }

            return transformer;
        }

        public static IBuildElementTransformer GetTransformer(String elementName, XPathNodeType nodeType, Type parentTransformerType, object transformerContext)
        {
            IBuildElementTransformer transformer = null;

            // Only element nodes can be matched by name or parent; text, comments and other node
            // kinds go straight to the node-type fallback.
            if (nodeType == XPathNodeType.Element)
            {
                transformer = GetTransformerByElement(elementName, parentTransformerType, transformerContext);
            }

            // An element that no rule matched also ends up here, so for example an unknown element
            // with no parent fallback gets the Element node-type fallback if one is registered.
            if (transformer == null)
            {
                transformer = GetFallbackTransformer(nodeType, transformerContext);
            }

            return transformer;
        }
        #endregion

        #region private methods
        private static IBuildElementTransformer GetFallbackTransformer(XPathNodeType nodeType, object transformerContext)
        {
            IBuildElementTransformer transformer = null;

            if (XPathNodeTypeFallbackTransformers.ContainsKey(nodeType))
            {
                Type transformerType = XPathNodeTypeFallbackTransformers[nodeType];
                // A null entry means the slot exists but no transformer is created, leaving the
                // result null.
                if (transformerType != null)
                {
                    transformer = Activator.CreateInstance(transformerType, transformerContext) as IBuildElementTransformer;
                }
            }

            return transformer;
        }

        /// <summary>
        /// The three rules are tried in order and the first success wins, so a parent's
        /// ChildBuildElementTransformer overrides even a transformer registered for the child's own
        /// element name.
        /// </summary>
        private static IBuildElementTransformer GetTransformerByElement(String elementName, Type parentTransformerType, object transformerContext)
        {
            IBuildElementTransformer transformer = null;

            // 1) check if the parent element has a ChildBuildElementTransformer attribute
            BuildElementTransformerAttribute parentTransformerAttribute = null;
            if (parentTransformerType != null)
            {
                parentTransformerAttribute = ComponentModel.Utilities.GetTypeAttributeFromType<BuildElementTransformerAttribute>(parentTransformerType);
            }

            if (parentTransformerAttribute != null && parentTransformerAttribute.ChildBuildElementTransformer != null)
            {
                // The `as` cast yields null if the declared type does not implement
                // IBuildElementTransformer, which lets the name-based rule run next.
                transformer = Activator.CreateInstance(parentTransformerAttribute.ChildBuildElementTransformer, transformerContext) as IBuildElementTransformer;
            }

            // 2) get transformer from element name
            if (transformer == null && ElementTransformers.ContainsKey(elementName))
            {
                Type transformerType = ElementTransformers[elementName];
                if (transformerType != null)
                {
                    transformer = Activator.CreateInstance(transformerType, transformerContext) as IBuildElementTransformer;
                }
            }

            // 3) get fallback transformer
            if (transformer == null && parentTransformerType != null && ElementFallbackTransformers.ContainsKey(parentTransformerType))
            {
                Type fallbackForBuildElementType = ElementFallbackTransformers[parentTransformerType];
                if (fallbackForBuildElementType != null)
                {
                    transformer = Activator.CreateInstance(fallbackForBuildElementType, transformerContext) as IBuildElementTransformer;
                }
            }

            return transformer;
        }

        /// <summary>
        /// Assigns new empty tables before scanning, so a second call would discard and rebuild
        /// every registration.
        /// </summary>
        private static void LoadTransformers()
        {
            _elementTransformers = new Dictionary<string, Type>();
            _xPathNodeTypeFallbackTransformers = new Dictionary<XPathNodeType, Type>();
            _elementFallbackTransformers = new Dictionary<Type, Type>();
            _buildElementTransformers = new Dictionary<Type, Type>();

            BuildElementTransformerAttribute attribute;
            Assembly assembly = Assembly.GetExecutingAssembly();
            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                // Only direct or indirect subclasses are considered; BuildElementTransformerBase
                // itself and unrelated types are skipped.
                if (type.IsSubclassOf(typeof(BuildElementTransformerBase)))
                {
                    attribute = ComponentModel.Utilities.GetTypeAttributeFromType<BuildElementTransformerAttribute>(type);
                    if (attribute != null)
                    {
                        if (attribute.BuildElementType != null)
                        {
                            // Dictionary.Add throws ArgumentException on a repeated key, so two
                            // transformers claiming the same build element type, element name,
                            // node-type fallback or parent fallback stop the whole load.
                            _buildElementTransformers.Add(attribute.BuildElementType, type);
                        }

                        // A single attribute can register its type in several tables, e.g. as
                        // transformer for its build element type, for its element name and as a
                        // node-type fallback.
                        if (attribute.XPathNodeType == XPathNodeType.Element && !attribute.BuildElementAttribute.HasDynamicElementName)
                        {
                            _elementTransformers.Add(attribute.BuildElementAttribute.Name, type);
                        }

                        if (attribute.IsFallbackForXPathNodeType)
                        {
                            _xPathNodeTypeFallbackTransformers.Add(attribute.XPathNodeType, type);
                        }

                        if (attribute.FallbackForChildElementsOf != null)
                        {
                            _elementFallbackTransformers.Add(attribute.FallbackForChildElementsOf, type);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
