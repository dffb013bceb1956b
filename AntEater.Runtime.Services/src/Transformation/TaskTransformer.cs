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
	/// Provides transformation functionality for objects of AntEater.ComponentModel.BuildElements.TaskBuildElement type.
	/// </summary>
	[BuildElementTransformer(typeof(TaskBuildElement), XPathNodeType.Element, FallbackForChildElementsOf = typeof(TargetTransformer))]
	class TaskTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the TaskTransformer class with the provided context.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public TaskTransformer(object context)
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
			TaskBuildElement element = buildElement as TaskBuildElement;
			if (element != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					if (!string.IsNullOrEmpty(element.ElementName))
					{
						writer.WriteStartElement(element.ElementName);

						if (!string.IsNullOrEmpty(element.Condition))
							writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), element.Condition);
						if (!string.IsNullOrEmpty(element.ContinueOnError))
							writer.WriteAttributeString(GetBuildElementPropertyName("ContinueOnError"), element.ContinueOnError);

						foreach (TaskParameter parameter in element.Parameters)
						{
							if (!string.IsNullOrEmpty(parameter.Name))
								writer.WriteAttributeString(parameter.Name, parameter.Value);
						}

						OnGetChildElementsXml(element, writer);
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
			TaskBuildElement tbe = buildFileDefinition.CreateNewBuildElement(typeof(TaskBuildElement)) as TaskBuildElement;

			tbe.ElementName = node.Name;
			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
						tbe.Condition = node.Value;
					else if (node.Name.Equals(GetBuildElementPropertyName("ContinueOnError")))
						tbe.ContinueOnError = node.Value;
					else
						tbe.Parameters.Add(new TaskParameter(node.Name, node.Value));
				}
				while (node.MoveToNextAttribute());
			}
			return tbe;
		}
	}
}
