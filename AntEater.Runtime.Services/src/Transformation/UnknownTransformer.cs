using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.XPath;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel.Configuration;

namespace AntEater.Runtime.Services.Transformation
{
	using Utilities = AntEater.ComponentModel.Utilities;

	/// <summary>
	/// Transforms build elements of the type <see cref="UnknownBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(UnknownBuildElement), XPathNodeType.Element, IsFallbackForXPathNodeType = true)]
	internal class UnknownTransformer : BuildElementTransformerBase
	{
		#region Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public UnknownTransformer(object context) : base(context)
		{
		}

		/// <summary>
		/// Gets the XML representation of a specified <see cref="IBuildElement"/>.
		/// </summary>
		/// <param name="buildElement">The <see cref="IBuildElement"/> to translate.</param>
		/// <param name="writer">The writer.</param>
        /// <param name="errors">The errors.</param>
		public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
		{
			UnknownBuildElement xmlElement = buildElement as UnknownBuildElement;

			if (xmlElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					if (!String.IsNullOrEmpty(xmlElement.Content))
					{
						writer.WriteRaw(xmlElement.Content);
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="IBuildElement"/> implementation related to a specified <see cref="XPathNavigator"/>.
		/// </summary>
		/// <param name="node">The <see cref="XPathNavigator"/> which contains the current position in the document tree.</param>
		/// <param name="buildFileDefinition">The build file definition.</param>
		/// <param name="errors">The errors.</param>
		/// <returns>An <see cref="IBuildElement"/> related to the specified <see cref="XPathNavigator"/>.</returns>
		public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
		{
			UnknownBuildElement buildElement = buildFileDefinition.CreateNewBuildElement(typeof(UnknownBuildElement)) as UnknownBuildElement;
			buildElement.Content = node.OuterXml;
			return buildElement;
		}
		#endregion Methods
	}
}
