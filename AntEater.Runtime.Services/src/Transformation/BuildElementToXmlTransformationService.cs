using Utilities = AntEater.ComponentModel.Utilities;

namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Xml;
	using System.Xml.XPath;
	using AntEater.ComponentModel;
	using AntEater.ComponentModel.BuildElements;
	using AntEater.ComponentModel.Configuration;

	/// <summary>
	/// Provides methods to transform a <see cref="BuildFileDefinition"/> into XML.
	/// </summary>
	public class BuildElementToXmlTransformationService : RuntimeServiceBase, IBuildElementToXmlTransformationService
	{
		#region Fields

		private List<TransformationError> _errors;
		private TransformerContext _transformerContext;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementToXmlTransformationService"/> class.
		/// </summary>
		public BuildElementToXmlTransformationService()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets a value indicating whether the runtime service can be re-used by the client or a new instance has to be created each time.
		/// </summary>
		/// <value><c>true</c> if the service can be re-used by the client; otherwise, <c>false</c>.</value>
		public override bool IsReusable
		{
			get { return false; }
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Transforms the <see cref="BuildFileDefinition"/> into XML.
		/// </summary>
		/// <param name="source">The source <see cref="BuildFileDefinition"/>.</param>
		/// <param name="buildFilePath">The build file path.</param>
		/// <returns>An <see cref="BuildElementToXmlTransformationResult"/>.</returns>
		public BuildElementToXmlTransformationResult Transform(BuildFileDefinition source, string buildFilePath)
		{
			_transformerContext = new TransformerContext(this, buildFilePath);

			XmlWriterSettings settings = new XmlWriterSettings();
			MemoryStream buildFile = new MemoryStream();

			settings.Indent = true;

			using (XmlWriter writer = XmlWriter.Create(buildFile, settings))
			{
				_errors = new List<TransformationError>();

				foreach (IBuildElement buildElement in source.RootBuildElement.ChildElements)
				{
					WriteNodeLevel(buildElement, writer, _errors, _transformerContext);
				}
			}

			// reset stream position for further operations on the stream
			buildFile.Seek(0, SeekOrigin.Begin);

			return new BuildElementToXmlTransformationResult(buildFile, _errors);
		}

		private void WriteNodeLevel(IBuildElement element, XmlWriter writer, List<TransformationError> errors, TransformerContext transformerContext)
		{
			IBuildElementTransformer transformer = BuildElementTransformerFactory.GetTransformer(element.GetType(), transformerContext);
			if (transformer != null)
			{
				transformer.GetChildElementsXml += new GetChildElementsXml(GetChildElementsXml);
				transformer.GetXml(element, writer, errors);
			}
		}

		private void GetChildElementsXml(IBuildElement element, XmlWriter writer)
		{
			IContainerBuildElement container = element as IContainerBuildElement;
			if (container != null)
			{
				foreach (IBuildElement childElement in container.ChildElements)
				{
					WriteNodeLevel(childElement, writer, _errors, _transformerContext);
				}
			}
		}

		#endregion Methods
	}
}
