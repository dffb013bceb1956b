using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel;

namespace AntEater.Runtime.Services.Transformation
{
	using Utilities = AntEater.ComponentModel.Utilities;
	/// <summary>
	/// Provides transformation functionality for objects of AntEater.ComponentModel.BuildElements.ItemMetadataBuildElement type.
	/// </summary>
	[BuildElementTransformer(typeof(ItemMetadataBuildElement), XPathNodeType.Element, ChildBuildElementTransformer = typeof(ItemTransformer))]
	class ItemMetadataTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the ItemMetadataTransformer class with the provided context.
		/// </summary>
		public ItemMetadataTransformer(object context)
			: base(context)
		{
		}

		/// <summary>
		/// Transforms the specified buildElement to xml and adds it's outer xml code to the specified XmlWriter.
		/// </summary>
		/// <param name="buildElement">The build element to transform.</param>
		/// <param name="writer">The XmlWriter to add the outer xml code to.</param>
		public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
		{
			ItemMetadataBuildElement element = buildElement as ItemMetadataBuildElement;
			if (element != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					if (!string.IsNullOrEmpty(element.ElementName))
					{
						writer.WriteStartElement(element.ElementName);
						if (!string.IsNullOrEmpty(element.Value))
						{
							writer.WriteRaw(element.Value);
						}
						writer.WriteEndElement();
					}
					else
						errors.Add(new TransformationError("Name may not be empty!", element));
				}
			}
		}

		/// <summary>
		/// Transforms the specified XPathNavigator to a build element.
		/// </summary>
		/// <param name="node">The XPathNavigator to obtain the information.</param>
		/// <param name="buildFileDefinition">The build file definition, owning the build element.</param>
		/// <param name="errors">Collection that may contain transformation errors.</param>
		/// <returns>A build element.</returns>
		public override IBuildElement GetBuildElement(XPathNavigator node, BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
		{
			ItemMetadataBuildElement imbe = buildFileDefinition.CreateNewBuildElement(typeof(ItemMetadataBuildElement)) as ItemMetadataBuildElement;

			imbe.ElementName = node.Name;			
			imbe.Value = node.InnerXml;
			return imbe;
		}
	}
}
