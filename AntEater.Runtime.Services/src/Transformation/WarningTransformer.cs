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
	/// Transforms build elements of the type <see cref="WarningBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(WarningBuildElement), XPathNodeType.Element)]
	internal class WarningTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WarningTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public WarningTransformer(object context) : base(context)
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
			WarningBuildElement warningBuildElement = buildElement as WarningBuildElement;

			if (warningBuildElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					writer.WriteStartElement(attribute.Name);

					// text
					if (!String.IsNullOrEmpty(warningBuildElement.Text))
					{
						writer.WriteAttributeString(GetBuildElementPropertyName("Text"), warningBuildElement.Text);
					}
					else
					{
						errors.Add(new TransformationError("Text attribute isn't specified!", warningBuildElement));
					}

					// condition
					if (!String.IsNullOrEmpty(warningBuildElement.Condition))
					{
						writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), warningBuildElement.Condition);
					}

					OnGetChildElementsXml(warningBuildElement, writer);

					writer.WriteEndElement();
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
			WarningBuildElement buildElement = buildFileDefinition.CreateNewBuildElement(typeof(WarningBuildElement)) as WarningBuildElement;

			bool textProvided = false;
			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("Text")))
					{
						buildElement.Text = node.Value;
						textProvided = true;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
					{
						buildElement.Condition = node.Value;
					}
				} while (node.MoveToNextAttribute());
			}

			if (!textProvided)
			{
				errors.Add(new TransformationError("Text attribute is missing!", buildElement));
			}

			return buildElement;
		}
	}
}
