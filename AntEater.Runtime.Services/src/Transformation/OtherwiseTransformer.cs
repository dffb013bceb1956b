namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;

	/// <summary>
	/// Transforms build elements of the type <see cref="OtherwiseBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(OtherwiseBuildElement), XPathNodeType.Element)]
	internal class OtherwiseTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OtherwiseTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public OtherwiseTransformer(object context) : base(context)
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
			OtherwiseBuildElement otherwiseBuildElement = buildElement as OtherwiseBuildElement;

			if (otherwiseBuildElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					writer.WriteStartElement(attribute.Name);

					OnGetChildElementsXml(otherwiseBuildElement, writer);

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
			return buildFileDefinition.CreateNewBuildElement(typeof(OtherwiseBuildElement));
		}
	}
}
