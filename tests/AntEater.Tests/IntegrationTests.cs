/*
 * Tests the package's wiring through StubHost. A fixture shared by the "Runtime" collection
 * creates a folder of build files with a readme.txt beside them, builds the host and shows its
 * main form once for every test in the collection. The tests run commands through the host's
 * QueryStatus and Execute, raise project document events, read the package's registration
 * attributes and resources, and feed a proxied text buffer to the editor pane. Because
 * AntEaterRuntime.Instance and the fixture are shared, each test first clears or refreshes the
 * solution state it depends on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.Integration;
using AntEater.Integration.Attributes;
using AntEater.Integration.Editors;
using AntEater.Integration.OptionPages;
using AntEater.Integration.ToolWindows;
using AntEater.Runtime;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.UI;
using AntEater.VisualStudioStub;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// The one stand-in for Visual Studio of the test run: SolutionManager starts once a process.
	/// </summary>
	public class StubHostFixture : IDisposable
	{
		public StubHostFixture()
		{
			// readme.txt gives Refresh a file that is not a build file; the refresh test expects
			// only the two build files back.
			Folder = BuildFiles.CreateFolder();
			File.WriteAllText(Path.Combine(Folder, "readme.txt"), "not a build file");
			Host = new StubHost(Folder);
			// The main form is shown once here and stays open until Dispose at the end of the
			// collection.
			Host.MainForm.Show();
		}

		public string Folder { get; private set; }

		public StubHost Host { get; private set; }

		public void Dispose()
		{
			Host.Dispose();
		}
	}

	/// <summary>
	/// Both IntegrationTests and PresenterTests name this collection, so xUnit creates one
	/// StubHostFixture for all of them, runs their tests one at a time and disposes the fixture
	/// after the last test.
	/// </summary>
	[CollectionDefinition("Runtime")]
	public class RuntimeCollection : ICollectionFixture<StubHostFixture>
	{
	}

	/// <summary>
	/// The package, tool window, editor, option page and solution tracking, as far as Mono can load them: through the stand-in for Visual Studio.
	/// </summary>
	[Collection("Runtime")]
	public class IntegrationTests
	{
		readonly StubHostFixture _fixture;
		/// <summary>
		/// The runtime singleton is shared by every test in the collection, so solution contents
		/// left by one test are seen by the next.
		/// </summary>
		readonly AntEaterRuntime _runtime = AntEaterRuntime.Instance;

		public IntegrationTests(StubHostFixture fixture)
		{
			_fixture = fixture;
		}

		bool IsVisible(int commandId)
		{
			// A command counts as visible when OLECMDF_INVISIBLE is clear; support is checked
			// separately through OLECMDF_SUPPORTED.
			return (_fixture.Host.QueryStatus(commandId) & OLECMDF.OLECMDF_INVISIBLE) == 0;
		}

		[Fact]
		public void SolutionManagerRefreshFindsAndParsesTheBuildFilesOfTheSolution()
		{
			// The list is emptied first so that only Refresh can fill it again.
			_runtime.Solution.BuildFiles.Clear();

			SolutionManager.GetInstance().Refresh();

			Assert.Equal(new[] { "common.targets", "main.build" }, _runtime.Solution.BuildFiles.Select(b => b.ToString()).OrderBy(n => n));
			// main.build's definition should include Clean from common.targets marked as imported,
			// which shows that Refresh resolves imports.
			Assert.Contains(_runtime.Solution.BuildFiles["" + Path.Combine(_fixture.Folder, "main.build")].Definition.Targets, t => t.Name == "Clean" && t.IsImported);

			string common = Path.Combine(_fixture.Folder, "common.targets");
			// common.targets gets a Target without a Name, is refreshed, and is written back
			// before the assert; a failed assert therefore cannot leave a broken file for later
			// tests.
			File.WriteAllText(common, "<Project xmlns='" + BuildFiles.Namespace + "'><Target /></Project>");
			SolutionManager.GetInstance().Refresh();
			File.WriteAllText(common, BuildFiles.Common);

			Assert.Equal("Name attribute is missing!", _runtime.Solution.BuildFiles[common].Messages.Single().Text);
		}

		[Fact]
		public void ToolWindowCommandsFollowTheSelection()
		{
			_runtime.Solution.Open();
			SolutionManager.GetInstance().Refresh();
			_runtime.Solution.Project.BuildFiles.Clear();
			// Only the first build file found goes into the project, so the tree has a single root
			// node to select.
			_runtime.Solution.Project.BuildFiles.Add(_runtime.Solution.BuildFiles[0]);
			TreeView tree = PresenterTests.Find<TreeView>((Control)_fixture.Host.ToolWindow.Window);
			// With nothing selected, the commands that act on a build file are hidden, while Add
			// and Edit External Properties stay visible.
			tree.SelectedNode = null;

			Assert.False(IsVisible(Commands.ExecuteBuildFileCommand));
			Assert.False(IsVisible(Commands.RemoveBuildFileCommand));
			Assert.False(IsVisible(Commands.DesignerViewBuildFileCommand));
			Assert.True(IsVisible(Commands.AddBuildFileCommand));
			Assert.True(IsVisible(Commands.EditExternalBuildPropertiesCommand));

			tree.SelectedNode = tree.Nodes[0];

			Assert.True(IsVisible(Commands.ExecuteBuildFileCommand));
			Assert.True(IsVisible(Commands.RemoveBuildFileCommand));
			Assert.True(IsVisible(Commands.CodeViewBuildFileCommand));

			// Remove acts on the selected node; once its file is gone, Execute is hidden again.
			_fixture.Host.Execute(Commands.RemoveBuildFileCommand);

			Assert.Empty(_runtime.Solution.Project.BuildFiles);
			Assert.False(IsVisible(Commands.ExecuteBuildFileCommand));
		}

		[Fact]
		public void ViewCommandsAskTheShellToOpenTheFileInTheirEditor()
		{
			SolutionManager.GetInstance().Refresh();
			_runtime.Solution.Project.BuildFiles.Clear();
			string path = Path.Combine(_fixture.Folder, "main.build");
			_runtime.Solution.Project.BuildFiles.Add(_runtime.Solution.BuildFiles[path]);
			TreeView tree = PresenterTests.Find<TreeView>((Control)_fixture.Host.ToolWindow.Window);
			tree.SelectedNode = tree.Nodes[0];
			OpenedEventArgs opened = null;
			// The handler keeps only the latest open request, so each Execute below overwrites it.
			_fixture.Host.Services.OpenDocument.Opened += (sender, e) => opened = e;

			_fixture.Host.Execute(Commands.DesignerViewBuildFileCommand);

			// The designer view asks for the package's editor factory and the designer logical
			// view; the code view below asks for the XML designer with the code view.
			Assert.Equal(path, opened.Document);
			Assert.Equal(Guids.BuildFileEditorFactoryIdGuid, opened.Editor);
			Assert.Equal(VSConstants.LOGVIEWID_Designer, opened.LogicalView);

			_fixture.Host.Execute(Commands.CodeViewBuildFileCommand);

			Assert.Equal(new Guid(Guids.XmlDesignerId), opened.Editor);
			Assert.Equal(VSConstants.LOGVIEWID_Code, opened.LogicalView);
		}

		[Fact]
		public void PackageRegistersTheToolWindowOptionPageAndEditorForEveryBuildFileExtension()
		{
			// false leaves out inherited attributes, so only the package's own registrations are
			// read.
			object[] attributes = typeof(AntEaterPackage).GetCustomAttributes(false);

			Assert.Contains(attributes.OfType<ProvideToolWindowAttribute>(), a => a.ToolType == typeof(TargetExecutionToolWindow));
			Assert.Contains(attributes.OfType<ProvideOptionPageAttribute>(), a => a.PageType == typeof(GeneralOptionPage));
			Assert.Contains(attributes.OfType<ProvideEditorXmlDesignerViewAttribute>(), a => a.FactoryType == typeof(BuildFileEditorFactory));
			// There should be one ProvideEditorExtension for each default build file extension,
			// picked out by the factory's GUID; both sides are sorted before comparing.
			Assert.Equal(new Options().BuildFileExtensions.OrderBy(e => e),
				attributes.OfType<ProvideEditorExtensionAttribute>().Where(a => a.Factory == typeof(BuildFileEditorFactory).GUID).Select(a => a.Extension).OrderBy(e => e));
		}

		[Fact]
		public void PackageResourcesHoldTheNamesAndTheBitmapTheRegistrationNames()
		{
			object[] attributes = typeof(AntEaterPackage).GetCustomAttributes(false);
			ProvideOptionPageAttribute optionPage = attributes.OfType<ProvideOptionPageAttribute>().Single();
			// The registration names are resource keys in the package's "VSPackage" resources: the
			// numeric IDs are used as written, and the page name has its leading '#' removed.
			ResourceManager resources = new ResourceManager("VSPackage", typeof(AntEaterPackage).Assembly);

			Assert.Equal(Strings.ApplicationName, resources.GetString(optionPage.CategoryResourceID.ToString()));
			Assert.Equal(Strings.GeneralOptionName, resources.GetString(optionPage.PageNameResourceId.TrimStart('#')));
			Assert.Equal(Strings.BuildFileEditorName, resources.GetString(attributes.OfType<ProvideEditorFactoryAttribute>().Single().NameResourceID.ToString()));
			Assert.IsType<Bitmap>(resources.GetObject(_fixture.Host.ToolWindow.BitmapResourceID.ToString()));
		}

		[Fact]
		public void CommandTableLaysOutTheToolWindowToolbarWithTheCommandsTheWindowHandles()
		{
			ToolStrip toolbar = PresenterTests.Find<ToolStrip>(((Control)_fixture.Host.ToolWindow.Window).Parent);
			// Each toolbar item carries its command id in Tag, and the order of the items must
			// match the list below.
			int[] commands = toolbar.Items.Cast<ToolStripItem>().Select(item => (int)item.Tag).ToArray();

			Assert.Equal(new[] { Commands.ExecuteBuildFileCommand, Commands.AddBuildFileCommand, Commands.RemoveBuildFileCommand, Commands.RefreshCommand,
				Commands.EditExternalBuildPropertiesCommand, Commands.DesignerViewBuildFileCommand, Commands.CodeViewBuildFileCommand }, commands);
			// Every command on the toolbar is reported as supported.
			Assert.All(commands, command => Assert.True((_fixture.Host.QueryStatus(command) & OLECMDF.OLECMDF_SUPPORTED) != 0));
		}

		/// <summary>
		/// Plays the text buffer of a document: it serves its text to whoever reads its lines.
		/// </summary>
		class TextBuffer : RealProxy
		{
			/// <summary>
			/// Every proxied call reads this text afresh.
			/// </summary>
			public string Text;

			/// <summary>
			/// The transparent proxy of this object can be cast to IVsTextLines; each call on it
			/// goes through Invoke.
			/// </summary>
			public TextBuffer() : base(typeof(IVsTextLines)) { }

			public override IMessage Invoke(IMessage message)
			{
				IMethodCallMessage call = (IMethodCallMessage)message;
				// Every call splits Text on '\n'. GetLineCount puts the number of lines into its
				// first argument, GetLengthOfLine puts the length of the requested line into its
				// second, and GetLineText puts the whole text into its fifth whatever range was
				// asked for. For "a\nbc", GetLineCount gives 2 and GetLengthOfLine(1) gives 2.
				string[] lines = Text.Split('\n');
				object[] args = call.Args;
				if (call.MethodName == "GetLineCount")
					args[0] = lines.Length;
				else if (call.MethodName == "GetLengthOfLine")
					args[1] = lines[(int)args[0]].Length;
				else if (call.MethodName == "GetLineText")
					args[4] = Text;
				// Every call returns S_OK, and the argument array is passed back so the caller's
				// out values receive what was written above.
				return new ReturnMessage(VSConstants.S_OK, args, args.Length, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void EditorFactoryServesTheDesignerViewWhosePaneRereadsTheEditedText()
		{
			IVsEditorFactory factory = new BuildFileEditorFactory(_runtime);
			Guid designer = VSConstants.LOGVIEWID_Designer;
			Guid code = VSConstants.LOGVIEWID_Code;
			string physicalView;

			// Only the designer view maps to S_OK; the code view is expected to be refused.
			Assert.Equal(VSConstants.S_OK, factory.MapLogicalView(ref designer, out physicalView));
			Assert.NotEqual(VSConstants.S_OK, factory.MapLogicalView(ref code, out physicalView));

			// CreatePaneWindow, which needs the site that Mono cannot load, reads the buffer into the pane's build file.
			string path = Path.Combine(_fixture.Folder, "common.targets");
			// The buffer holds the common targets with Clean renamed Tidy, while the pane's build
			// file below is parsed from the original text.
			TextBuffer buffer = new TextBuffer { Text = BuildFiles.Common.Replace("Clean", "Tidy") };
			BuildFileEditorPane pane = new BuildFileEditorPane(_runtime, path, (IVsTextLines)buffer.GetTransparentProxy());
			BuildFile buildFile = new BuildFile(path);
			buildFile.Definition = ((IXmlToBuildElementTransformationService)_runtime.RuntimeServices.GetService(typeof(IXmlToBuildElementTransformationService)))
				.Transform(BuildFiles.ToStream(BuildFiles.Common), path).BuildFileDefinition;
			// The pane's private _buildFile field is set by reflection, so the line-change event
			// has a build file to update.
			typeof(BuildFileEditorPane).GetField("_buildFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pane, buildFile);

			((IVsTextLinesEvents)pane).OnChangeLineText(null, 1);

			// After the line-change event the pane has reread the buffer, so the single target is
			// now named Tidy.
			Assert.Equal("Tidy", buildFile.Definition.Targets.Single().Name);
		}

		[Fact]
		public void AProjectItemEventRefreshesTheBuildFiles()
		{
			_runtime.Solution.BuildFiles.Clear();

			// A Created event for main.build is raised directly on the host's project documents
			// service, and it should fill in parsed build files.
			_fixture.Host.Services.ProjectDocuments.FileChanged(this, new FileSystemEventArgs(WatcherChangeTypes.Created, _fixture.Folder, "main.build"));

			Assert.NotNull(_runtime.Solution.BuildFiles[Path.Combine(_fixture.Folder, "main.build")].Definition);

			_runtime.Solution.BuildFiles.Clear();
			string main = Path.Combine(_fixture.Folder, "main.build");
			// FileShare.None keeps main.build locked while the event is handled: common.targets
			// still gets a definition, but main.build is listed with no definition and exactly one
			// error message.
			using (new FileStream(main, FileMode.Open, FileAccess.Read, FileShare.None))
				_fixture.Host.Services.ProjectDocuments.FileChanged(this, new FileSystemEventArgs(WatcherChangeTypes.Created, _fixture.Folder, "main.build"));

			Assert.NotNull(_runtime.Solution.BuildFiles[Path.Combine(_fixture.Folder, "common.targets")].Definition);
			Assert.Null(_runtime.Solution.BuildFiles[main].Definition);
			Assert.Equal(MessageType.Error, _runtime.Solution.BuildFiles[main].Messages.Single().Type);
		}
	}
}
