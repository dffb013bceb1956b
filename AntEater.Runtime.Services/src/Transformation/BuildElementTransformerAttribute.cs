/*
 * Marks a transformer class with the build element type it produces and the XPath node type it
 * handles, plus optional named settings for a child transformer and fallback use. The two
 * constructor arguments are required and read-only; the other properties are set as named
 * arguments, as ItemGroupTransformer does with ChildBuildElementTransformer. AllowMultiple is
 * false, so a class carries at most one of these.
 */
using System;
using AntEater.ComponentModel.BuildElements;
using System.Xml.XPath;

namespace AntEater.Runtime.Services.Transformation
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal sealed class BuildElementTransformerAttribute : Attribute
    {
        private bool _isFallbackForXPathNodeType;
        public bool IsFallbackForXPathNodeType
        {
            get { return _isFallbackForXPathNodeType; }
            set { _isFallbackForXPathNodeType = value; }
        }

        private XPathNodeType _xPathNodeType;
        public XPathNodeType XPathNodeType
        {
            get { return _xPathNodeType; }
        }

        private Type _fallbackForChildElementsOf;
        public Type FallbackForChildElementsOf
        {
            get { return _fallbackForChildElementsOf; }
            set { _fallbackForChildElementsOf = value; }
        }

        private Type _buildElementType;
        public Type BuildElementType
        {
            get { return _buildElementType; }
        }

        private Type _childBuildElementTransformer;
        public Type ChildBuildElementTransformer
        {
            get { return _childBuildElementTransformer; }
            set { _childBuildElementTransformer = value; }
        }

        public BuildElementAttribute BuildElementAttribute
        {
            get
            {
                BuildElementAttribute result = null;
                // Includes attributes inherited from base types, and returns the first match or
                // null when the element type has none.
                BuildElementAttribute[] attributes = BuildElementType.GetCustomAttributes(typeof(BuildElementAttribute), true) as BuildElementAttribute[];
                if (attributes.Length > 0)
                {
                    result = attributes[0];
                }
                return result;
            }
        }

        public BuildElementTransformerAttribute(Type buildElementType, XPathNodeType xPathNodeType)
        {
            // Rejecting a null type here lets BuildElementAttribute call GetCustomAttributes on
            // BuildElementType without a null check.
            if (buildElementType == null)
            {
                throw new ArgumentNullException("buildElementType");
            }
            _buildElementType = buildElementType;
            _xPathNodeType = xPathNodeType;
        }
    }
}
