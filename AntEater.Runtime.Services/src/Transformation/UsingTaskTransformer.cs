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
	/// Provides transformation functionality for objects of AntEater.ComponentModel.BuildElements.UsingTaskBuildElement type.
	/// </summary>
	[BuildElementTransformer(typeof(UsingTaskBuildElement), XPathNodeType.Element)]
	class UsingTaskTransformer : BuildElementTransformerBase
	{
		/// <summary>
		/// Initializes a new instance of the UsingTaskTransformer class with the provided context.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public UsingTaskTransformer(object context)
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
			UsingTaskBuildElement element = buildElement as UsingTaskBuildElement;
			if (element != null)
			{
				BuildElementAttribute attribute = Utilities.GetTypeAttributeFromObject<BuildElementAttribute>(buildElement);
				if (attribute != null)
				{
					writer.WriteStartElement(attribute.Name);

					bool assemblyNameSpecified = false, assemblyFileSpecified = false;
					if (!string.IsNullOrEmpty(element.AssemblyName))
					{
						writer.WriteAttributeString(GetBuildElementPropertyName("AssemblyName"), element.AssemblyName);
						assemblyNameSpecified = true;
					}
					if (!string.IsNullOrEmpty(element.AssemblyFile))
					{
						writer.WriteAttributeString(GetBuildElementPropertyName("AssemblyFile"), element.AssemblyFile);
						assemblyFileSpecified = true;
					}
					if (!assemblyNameSpecified && !assemblyFileSpecified)
						errors.Add(new TransformationError("AssemblyNameSpecified and AssemblyFileSpecified attribute are not specified! One of these is required.", element));
					if (assemblyNameSpecified && assemblyFileSpecified)
						errors.Add(new TransformationError("AssemblyNameSpecified and AssemblyFileSpecified attribute are specified! Only one of these is allowed.", element));

					if (!string.IsNullOrEmpty(element.TaskName))
						writer.WriteAttributeString(GetBuildElementPropertyName("TaskName"), element.TaskName);
					else
						errors.Add(new TransformationError("TaskName attribute isn't specified!", element));

					if (!string.IsNullOrEmpty(element.Condition))
						writer.WriteAttributeString(GetBuildElementPropertyName("Condition"), element.Condition);

					OnGetChildElementsXml(element, writer);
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
			UsingTaskBuildElement utbe = buildFileDefinition.CreateNewBuildElement(typeof(UsingTaskBuildElement)) as UsingTaskBuildElement;

			bool taskNameSpecified = false;
			bool assemblyNameSpecified = false;
			bool assemblyFileSpecified = false;
			if (node.MoveToFirstAttribute())
			{
				do
				{
					if (node.Name.Equals(GetBuildElementPropertyName("AssemblyFile")))
					{
						assemblyFileSpecified = true;
						utbe.AssemblyFile = node.Value;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("AssemblyName")))
					{
						assemblyNameSpecified = true;
						utbe.AssemblyName = node.Value;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("TaskName")))
					{
						utbe.TaskName = node.Value;
						taskNameSpecified = true;
					}
					else if (node.Name.Equals(GetBuildElementPropertyName("Condition")))
						utbe.Condition = node.Value;
				}
				while (node.MoveToNextAttribute());
			}
			if (!taskNameSpecified)
				errors.Add(new TransformationError("TaskName attribute is missing!", utbe));
			if (!assemblyNameSpecified && !assemblyFileSpecified)
				errors.Add(new TransformationError("AssemblyName and AssemblyFile attribute are missing! One of these is required.", utbe));
			if (assemblyNameSpecified && assemblyFileSpecified)
				errors.Add(new TransformationError("AssemblyName and AssemblyFile attribute are present! Only one of these is allowed.", utbe));

			return utbe;
		}
	}
}
