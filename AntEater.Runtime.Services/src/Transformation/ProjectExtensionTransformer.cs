namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;
	using Utilities = AntEater.ComponentModel.Utilities;

	/// <summary>
	/// Transforms build elements of the type <see cref="ProjectExtensionBuildElement"/>.
	/// </summary>
	[BuildElementTransformer(typeof(ProjectExtensionBuildElement), XPathNodeType.Element)]
	internal class ProjectExtensionTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectExtensionTransformer"/> class.
		/// </summary>
		/// <param name="context">An implementation of a <see cref="TransformerContext"/>.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public ProjectExtensionTransformer(object context) : base(context)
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
			ProjectExtensionBuildElement projectExtensionBuildElement = buildElement as ProjectExtensionBuildElement;

			if (projectExtensionBuildElement != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					writer.WriteStartElement(attribute.Name);

					if (!string.IsNullOrEmpty(projectExtensionBuildElement.Content))
					{
						writer.WriteRaw(projectExtensionBuildElement.Content);
					}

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
			ProjectExtensionBuildElement buildElement = buildFileDefinition.CreateNewBuildElement(typeof(ProjectExtensionBuildElement)) as ProjectExtensionBuildElement;
            buildElement.Content = node.InnerXml;

			return buildElement;
		}
	}
}
