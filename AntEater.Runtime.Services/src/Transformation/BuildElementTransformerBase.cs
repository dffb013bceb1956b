namespace AntEater.Runtime.Services.Transformation
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;
	using Utilities=AntEater.ComponentModel.Utilities;

	/// <summary>
	/// Implements the base class for all build element transformers.
	/// </summary>
	[BuildElementTransformer(typeof(UnknownBuildElement), XPathNodeType.Element)]
	internal abstract class BuildElementTransformerBase : IBuildElementTransformer
	{
		#region Events

		/// <summary>
		/// Occurs if an element must return its child elements xml representation.
		/// </summary>
		public event GetChildElementsXml GetChildElementsXml;
		#endregion Events

		#region Fields

		private TransformerContext _context;
		private Type _buildElementType;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementTransformerBase"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		public BuildElementTransformerBase(object context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			_context = context as TransformerContext;
		}

		/// <summary>
		/// Gets the XML representation of a specified <see cref="IBuildElement"/>.
		/// </summary>
		/// <param name="buildElement">The <see cref="IBuildElement"/> to translate.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="errors">The errors.</param>
		public abstract void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors);

		/// <summary>
		/// Gets the <see cref="IBuildElement"/> implementation related to a specified <see cref="XPathNavigator"/>.
		/// </summary>
		/// <param name="node">The <see cref="XPathNavigator"/> which contains the current position in the document tree.</param>
		/// <param name="buildFileDefinition">The build file definition.</param>
		/// <param name="errors">The errors.</param>
		/// <returns>An <see cref="IBuildElement"/> related to the specified <see cref="XPathNavigator"/>.</returns>
		public abstract IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors);

		/// <summary>
		/// Gets the context.
		/// </summary>
		/// <value>The context.</value>
		public TransformerContext Context
		{
			get
			{
				return _context;
			}
		}

		/// <summary>
		/// Gets the type of the build element.
		/// </summary>
		/// <value>The type of the build element.</value>
		public Type BuildElementType
		{
			get
			{
				if (_buildElementType == null)
				{
					BuildElementTransformerAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementTransformerAttribute>(this);
					if (attribute != null)
					{
						_buildElementType = attribute.BuildElementType;
					}
				}
				return _buildElementType;
			}
		}

		/// <summary>
		/// Gets the build element property name associated with a specific <see cref="Type"/> property.
		/// </summary>
		/// <param name="propertyName">Name of the type property.</param>
		/// <returns>The property name.</returns>
		protected string GetBuildElementPropertyName(string propertyName)
		{
			string result = "";
			BuildElementPropertyAttribute attribute = Utilities.GetPropertyAttributeFromType<BuildElementPropertyAttribute>(BuildElementType, propertyName);
			if (attribute != null)
			{
				result = attribute.Name;
			}
			return result;
		}

		/// <summary>
		/// Raises the <see cref="GetChildElementsXml"/> event.
		/// </summary>
		/// <param name="element">The build element.</param>
		/// <param name="writer">The writer.</param>
		protected void OnGetChildElementsXml(IBuildElement element, XmlWriter writer)
		{
			if (GetChildElementsXml != null)
			{
				GetChildElementsXml(element, writer);
			}
		}
		#endregion Methods
	}
}
