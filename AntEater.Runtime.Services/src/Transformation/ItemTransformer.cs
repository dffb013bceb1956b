namespace AntEater.Runtime.Services.Transformation
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;
	using Utilities = AntEater.ComponentModel.Utilities;

	/// <summary>
	/// Transforms build elements of the type <see cref="ItemBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(ItemBuildElement), XPathNodeType.Element, ChildBuildElementTransformer=typeof(ItemMetadataTransformer))]
	internal class ItemTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		public ItemTransformer(object context) : base(context)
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
			ItemBuildElement itemBuildElement = buildElement as ItemBuildElement;

			if (itemBuildElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					if (!String.IsNullOrEmpty(itemBuildElement.ElementName))
					{
						writer.WriteStartElement(itemBuildElement.ElementName);

						// include
						if (!String.IsNullOrEmpty(itemBuildElement.Include))
						{
							writer.WriteAttributeString(GetBuildElementPropertyName("Include"), itemBuildElement.Include);
						}
						else
						{
							errors.Add(new TransformationError("Include attribute isn't specified!", itemBuildElement));
						}

						// exclude
						if (!String.IsNullOrEmpty(itemBuildElement.Exclude))
						{
							writer.WriteAttributeString(GetBuildElementPropertyName("Exclude"), itemBuildElement.Exclude);
						}

						// condition
						if (!String.IsNullOrEmpty(itemBuildElement.Condition))
						{
							writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), itemBuildElement.Condition);
						}

						OnGetChildElementsXml(itemBuildElement, writer);

						writer.WriteEndElement();
					}
					else
					{
						errors.Add(new TransformationError("Name may not be empty!", itemBuildElement));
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
			ItemBuildElement buildElement = buildFileDefinition.CreateNewBuildElement(typeof(ItemBuildElement)) as ItemBuildElement;
			bool includeProvided = false;
			buildElement.ElementName = node.Name;
			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("Include")))
					{
						buildElement.Include = node.Value;
						includeProvided = true;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("Exclude")))
					{
						buildElement.Exclude = node.Value;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
					{
						buildElement.Condition = node.Value;
					}
				} while (node.MoveToNextAttribute());
			}

			if (!includeProvided)
			{
				errors.Add(new TransformationError("Include attribute is missing!", buildElement));
			}

			return buildElement;
		}
	}
}
