using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel;

namespace AntEater.Runtime.Services.Transformation
{
	using Utilities = AntEater.ComponentModel.Utilities;
	/// <summary>
	/// Provides transformation functionality for objects of AntEater.ComponentModel.BuildElements.MessageBuildElement type.
	/// </summary>
	[BuildElementTransformer(typeof(MessageBuildElement), XPathNodeType.Element)]
	class MessageTransformer : BuildElementTransformerBase
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public MessageTransformer(object context)
			: base(context)
		{
		}

		/// <summary>
		/// Transforms the specified buildElement to xml and adds it's outer xml code to the specified XmlWriter.
		/// </summary>
		/// <param name="buildElement">The build element to transform.</param>
		/// <param name="writer">The XmlWriter to add the outer xml code to.</param>
		/// <param name="errors">Collection that may contain transformation errors.</param>
		public override void GetXml(IBuildElement buildElement, XmlWriter writer, List<TransformationError> errors)
		{
			MessageBuildElement element = buildElement as MessageBuildElement;
			if (element != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					writer.WriteStartElement(attribute.Name);

					if (!string.IsNullOrEmpty(element.Importance))
						writer.WriteAttributeString(GetBuildElementPropertyName("Importance"), element.Importance);

					if (!string.IsNullOrEmpty(element.Condition))
						writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), element.Condition);

					if (!string.IsNullOrEmpty(element.Text))
						writer.WriteAttributeString(GetBuildElementPropertyName("Text"), element.Text);

					writer.WriteEndElement();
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
			MessageBuildElement mbe = buildFileDefinition.CreateNewBuildElement(typeof(MessageBuildElement)) as MessageBuildElement;
			// Text attribute is required
			bool textPresent = false;
			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("Importance")))
						mbe.Importance = node.Value;
					else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
						mbe.Condition = node.Value;
					else if (node.Name.Equals(GetBuildElementPropertyName("Text")))
					{
						mbe.Text = node.Value;
						textPresent = true;
					}
				}
				while (node.MoveToNextAttribute());
			}
			if (!textPresent)
				errors.Add(new TransformationError("Text attribute is missing!", mbe));

			return mbe;
		}
	}
}
