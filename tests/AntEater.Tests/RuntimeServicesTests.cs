/*
 * Tests the runtime services by creating them directly rather than through the runtime. Create<T>
 * initializes each service with a context over the test's own Options and Output. The parse tests
 * read every element kind and report missing attributes, unloaded imports and non-project roots.
 * Writing is checked by a round trip and by its errors, and building by running MSBuild targets
 * and reading the logged output at two verbosities. Validation is checked with and without a
 * context and earlier results.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AntEater.ComponentModel;
using AntEater.ComponentModel.Building;
using AntEater.ComponentModel.BuildElements;
using AntEater.Runtime.Services;
using AntEater.Runtime.Services.Building;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.Services.Validation;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// Reading, writing, building and validating through the runtime services.
	/// </summary>
	public class RuntimeServicesTests
	{
		readonly Options _options = new Options();
		/// <summary>
		/// Output collects text from every build in a test, so a later assert also sees text from
		/// earlier builds.
		/// </summary>
		readonly Output _output = new Output();

		T Create<T>() where T : IRuntimeService, new()
		{
			T service = new T();
			// Each service gets a new context over the same options and output, so an option set
			// before Create applies to the service it creates.
			service.Initialize(new RuntimeServiceContext(_options, _output));
			return service;
		}

		XmlToBuildElementTransformationResult Read(string text, string path)
		{
			// The path is handed to the parser along with the text; the import test below shows
			// imports being found next to it.
			return Create<XmlToBuildElementTransformationService>().Transform(BuildFiles.ToStream(text), path);
		}

		[Fact]
		public void ParseReadsEveryKindOfElementAndResolvesTheImport()
		{
			string folder = BuildFiles.CreateFolder();
			string path = Path.Combine(folder, "main.build");

			XmlToBuildElementTransformationResult result = Read(File.ReadAllText(path), path);

			Assert.Empty(result.Errors);
			BuildFileDefinition definition = result.BuildFileDefinition;
			ProjectBuildElement project = (ProjectBuildElement)definition.RootBuildElement.ChildElements.Single();
			Assert.Equal(new[] { "Build" }, project.DefaultTargets.ToArray());
			// The child element types are expected in the same order as in the file.
			Assert.Equal(new[] { typeof(CommentBuildElement), typeof(PropertyGroupBuildElement), typeof(ItemGroupBuildElement), typeof(ChooseBuildElement), typeof(UsingTaskBuildElement), typeof(ImportBuildElement), typeof(TargetBuildElement), typeof(ProjectExtensionBuildElement) },
				project.ChildElements.Select(e => e.GetType()));

			ItemBuildElement item = (ItemBuildElement)((ItemGroupBuildElement)project.ChildElements[2]).ChildElements.Single();
			Assert.Equal("Compile", item.ElementName);
			Assert.Equal("b.cs", item.Exclude);
			Assert.Equal("Link", ((ItemMetadataBuildElement)item.ChildElements.Single()).ElementName);

			TargetBuildElement build = definition.Targets.Single(t => t.Name == "Build");
			Assert.Equal(new[] { typeof(MessageBuildElement), typeof(TaskBuildElement), typeof(WarningBuildElement), typeof(ErrorBuildElement), typeof(OnErrorBuildElement) },
				build.ChildElements.Select(e => e.GetType()));
			TaskBuildElement exec = (TaskBuildElement)build.ChildElements[1];
			Assert.Equal("Exec", exec.ElementName);
			// A task parameter prints as "Name = Value".
			Assert.Equal("Command = echo", exec.Parameters.Single().ToString());
			Assert.Equal("Code", ((OutputBuildElement)exec.ChildElements.Single()).PropertyName);

			ImportBuildElement import = (ImportBuildElement)project.ChildElements[5];
			TargetBuildElement clean = definition.Targets.Single(t => t.Name == "Clean");
			// The import counts as loaded because common.targets exists next to main.build, and
			// the Clean target from it is marked as imported.
			Assert.True(import.Loaded);
			Assert.Equal(Path.Combine(folder, "common.targets"), import.ImportedRootBuildElement.BuildFilePath);
			Assert.True(clean.IsImported);
			Assert.False(build.IsImported);
		}

		[Fact]
		public void ParseReportsMissingRequiredAttributes()
		{
			// Four required attributes are left out: Target Name, Message Text, OnError
			// ExecuteTargets and Compile Include. Parsing goes on past each one, and the errors
			// come back in document order.
			string text = "<Project xmlns='" + BuildFiles.Namespace + "'><Target><Message /><OnError /></Target><ItemGroup><Compile /></ItemGroup></Project>";

			XmlToBuildElementTransformationResult result = Read(text, "/work/main.build");

			Assert.Equal(new[] { "Name attribute is missing!", "Text attribute is missing!", "ExecuteTargets attribute is missing!", "Include attribute is missing!" },
				result.Errors.Select(e => e.Text));
			Assert.Equal(MessageType.Error, result.Errors[0].Type);
			// Each error is tied to the element it is about, here the nameless Target.
			Assert.IsType<TargetBuildElement>(result.Errors[0].BuildElement);
		}

		[Fact]
		public void ParseWarnsOfAnImportThatCannotBeLoaded()
		{
			string text = "<Project xmlns='" + BuildFiles.Namespace + "'><Import Project='missing.targets' /></Project>";

			// The folder exists but holds no missing.targets, so the import gives a warning rather
			// than an error and stays unloaded.
			XmlToBuildElementTransformationResult result = Read(text, Path.Combine(BuildFiles.CreateFolder(), "main.build"));

			TransformationError warning = result.Errors.Single(e => e.Type == MessageType.Warning);
			Assert.Equal("Could not load imported Build File. missing.targets", warning.Text);
			Assert.False(((ImportBuildElement)warning.BuildElement).Loaded);
		}

		[Fact]
		public void ParseKeepsAnElementThatIsNotABuildFileAsUnknown()
		{
			// A root that is not a Project element is kept as an UnknownBuildElement holding its
			// raw XML; newlines and spaces are removed before the comparison.
			XmlToBuildElementTransformationResult result = Read("<Settings><Value>1</Value></Settings>", "/work/settings.build");

			UnknownBuildElement unknown = (UnknownBuildElement)result.BuildFileDefinition.RootBuildElement.ChildElements.Single();
			Assert.Equal("<Settings><Value>1</Value></Settings>", unknown.Content.Replace("\n", "").Replace(" ", ""));
		}

		[Fact]
		public void WriteGivesBackTheFileThatWasRead()
		{
			string folder = BuildFiles.CreateFolder();
			string path = Path.Combine(folder, "main.build");
			BuildFileDefinition definition = Read(BuildFiles.Main, path).BuildFileDefinition;

			BuildElementToXmlTransformationResult result = Create<BuildElementToXmlTransformationService>().Transform(definition, path);

			Assert.Empty(result.Errors);
			// The written file must match the original after Normalize.
			Assert.Equal(Normalize(XDocument.Parse(BuildFiles.Main)), Normalize(XDocument.Load(result.BuildFile)));
		}

		[Fact]
		public void WriteReportsRequiredValuesLeftEmpty()
		{
			BuildFileDefinition definition = Read(BuildFiles.Main, "/work/main.build").BuildFileDefinition;
			TargetBuildElement build = definition.Targets.Single(t => t.Name == "Build");
			// The writer reports an empty Name and an emptied ExecuteTargets in its own wording,
			// "isn't specified", not the parser's "is missing".
			build.Name = "";
			((OnErrorBuildElement)build.ChildElements[4]).ExecuteTargets.Clear();

			BuildElementToXmlTransformationResult result = Create<BuildElementToXmlTransformationService>().Transform(definition, "/work/main.build");

			Assert.Equal(new[] { "Name attribute isn't specified!", "ExecuteTargets attribute isn't specified!" }, result.Errors.Select(e => e.Text));
		}

		[Fact]
		public void BuildRunsTargetsWithExternalPropertiesAndLogsIntoOutput()
		{
			string text = "<Project DefaultTargets='Hello' xmlns='" + BuildFiles.Namespace + "'>"
				+ "<Target Name='Hello'><Message Text='Hello $(Who)' /></Target>"
				+ "<Target Name='Bye'><Message Text='Bye $(Who)' /></Target>"
				+ "<Target Name='Fail'><Error Text='It broke' /></Target></Project>";
			MSBuildBuildingService service = Create<MSBuildBuildingService>();
			// External properties added to the service are passed to every build it runs.
			service.ExternalBuildProperties.Add(new ExternalBuildProperty("Who", "World"));

			// With no target named, the project's DefaultTargets (Hello) runs, so Bye must not
			// appear.
			Assert.True(service.Build(BuildFiles.ToStream(text), "/tmp/hello.build"));
			Assert.Contains("Hello World", _output.Text);
			Assert.DoesNotContain("Bye World", _output.Text);

			// The build returns true with both targets named, and the output then includes Bye as
			// well.
			Assert.True(service.Build(BuildFiles.ToStream(text), "/tmp/hello.build", new[] { "Hello", "Bye" }));
			Assert.Contains("Bye World", _output.Text);

			// A single failing target makes Build return false, and the error is logged as shown.
			Assert.False(service.Build(BuildFiles.ToStream(text), "/tmp/hello.build", "Fail"));
			Assert.Contains("ERROR (): It broke", _output.Text);
		}

		[Fact]
		public void LoggerWritesOnlyWhatTheVerbosityAllows()
		{
			string text = "<Project xmlns='" + BuildFiles.Namespace + "'><Target Name='T'>"
				+ "<Message Importance='high' Text='loud' /><Message Text='plain' /><Message Importance='low' Text='quiet' /></Target></Project>";

			// At Minimal only the high-importance message is written, with no target start lines;
			// at Detailed the start line appears with a leading tab, along with normal and low
			// messages.
			_options.BuildLoggingVerbosity = BuildingLoggerVerbosity.Minimal;
			Create<MSBuildBuildingService>().Build(BuildFiles.ToStream(text), "/tmp/v.build", "T");
			string minimal = _output.Text;
			_options.BuildLoggingVerbosity = BuildingLoggerVerbosity.Detailed;
			Create<MSBuildBuildingService>().Build(BuildFiles.ToStream(text), "/tmp/v.build", "T");
			string detailed = _output.Text;

			Assert.Contains("loud", minimal);
			Assert.DoesNotContain("plain", minimal);
			Assert.DoesNotContain("Target T started", minimal);
			Assert.Contains("\tTarget T started", detailed);
			Assert.Contains("plain", detailed);
			Assert.Contains("quiet", detailed);
		}

		[Fact]
		public void ValidationServiceValidatesTheTreeWithContextAndEarlierResults()
		{
			BuildFileDefinition definition = Read("<Project xmlns='" + BuildFiles.Namespace + "'><Target Name='T'><Message /></Target></Project>", "/work/a.build").BuildFileDefinition;
			DefaultValidationService service = Create<DefaultValidationService>();
			IBuildElement project = definition.RootBuildElement.ChildElements[0];

			// Validating the root alone finds one error, on the Message without Text.
			var alone = service.Validate(definition.RootBuildElement);
			// Passing earlier results keeps them and adds the new findings: the first entry has no
			// context, and the second carries the project as its context.
			var withContext = service.Validate(definition.RootBuildElement, project, alone);

			Assert.Equal("Text attribute is missing!", alone.Single().Message);
			Assert.IsType<MessageBuildElement>(alone.Single().Target);
			Assert.Equal(2, withContext.Count);
			Assert.Null(withContext[0].Context);
			Assert.Same(project, withContext[1].Context);
		}

		static string Normalize(XDocument document)
		{
			// Namespace declarations are removed from every element except the root, so documents
			// that differ only in where xmlns is declared compare equal; the root element's text
			// is returned.
			foreach (XElement element in document.Descendants())
				element.Attributes().Where(a => a.IsNamespaceDeclaration && element.Parent != null).Remove();
			return document.Root.ToString();
		}
	}
}
