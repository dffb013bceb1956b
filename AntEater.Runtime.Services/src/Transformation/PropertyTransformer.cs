namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;
	using Utilities = AntEater.ComponentModel.Utilities;

	/// <summary>
	/// Transforms build elements of the type <see cref="PropertyBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(PropertyBuildElement), XPathNodeType.Element)]
	internal class PropertyTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		public PropertyTransformer(object context) : base(context)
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
			PropertyBuildElement propertyBuildElement = buildElement as PropertyBuildElement;

			if (propertyBuildElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					if (!string.IsNullOrEmpty(propertyBuildElement.ElementName))
					{
						writer.WriteStartElement(propertyBuildElement.ElementName);

						// condition
						if (!string.IsNullOrEmpty(propertyBuildElement.Condition))
						{
							writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), propertyBuildElement.Condition);
						}

						if (!string.IsNullOrEmpty(propertyBuildElement.Value))
						{
							writer.WriteRaw(propertyBuildElement.Value);
						}

						writer.WriteEndElement();
					}
					else
					{
						errors.Add(new TransformationError("Name may not be empty!", propertyBuildElement));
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
			PropertyBuildElement buildElement = buildFileDefinition.CreateNewBuildElement(typeof(PropertyBuildElement)) as PropertyBuildElement;
			buildElement.ElementName = node.Name;
            buildElement.Value = node.InnerXml;

			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
					{
						buildElement.Condition = node.Value;
					}
				} while (node.MoveToNextAttribute());
			}

			return buildElement;
		}
	}
}
