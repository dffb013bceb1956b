/*
 * Tests the designer and the target execution presenters, taken from the runtime's Presenters
 * service provider. Each test hosts the presenter's view in its own Form and finds controls by
 * walking the control tree. It then drives the tree by selection, by a reflected double-click and
 * by modal dialogs answered from a timer. It checks the model, the written XML, the build output
 * and the OpenFile events. As part of the "Runtime" collection, these tests share the runtime's
 * Solution and Options with IntegrationTests, so each test closes and reopens the solution before
 * relying on it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel.BuildElements.Design;
using AntEater.Runtime;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.UI;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// The designer and the target execution presenters, through the runtime under Xvfb.
	/// </summary>
	[Collection("Runtime")]
	public class PresenterTests
	{
		readonly AntEaterRuntime _runtime = AntEaterRuntime.Instance;

		internal static BuildFile ReadBuildFile(IAntEaterRuntime runtime, string path)
		{
			// The file is parsed from disk by the runtime's own transformation service; any parse
			// errors are dropped and only the definition is kept.
			IXmlToBuildElementTransformationService service = (IXmlToBuildElementTransformationService)runtime.RuntimeServices.GetService(typeof(IXmlToBuildElementTransformationService));
			BuildFile buildFile = new BuildFile(path);
			using (Stream stream = File.OpenRead(path))
				buildFile.Definition = service.Transform(stream, path).BuildFileDefinition;
			return buildFile;
		}

		internal static T Find<T>(Control view) where T : Control
		{
			// The search is depth first with a parent before its children, and starts below the
			// given control; First throws if no control of type T exists.
			return Descendants(view).OfType<T>().First();
		}

		static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
		{
			// Each child is yielded and then all of its descendants, recursively.
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
		}

		static void DoubleClick(TreeView tree, TreeNode node)
		{
			// OnNodeMouseDoubleClick is protected, so it is invoked by reflection to raise
			// NodeMouseDoubleClick as a left-button double-click on the node.
			typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
		}

		static TreeNode Node(TreeView tree, string text)
		{
			// Finds the first node with this text, searching nodes before their children at every
			// level; it throws if there is none.
			return Nodes(tree.Nodes).First(n => n.Text == text);
		}

		static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
		}

		static Form Show(Control view)
		{
			// Each test closes the returned form when it is done.
			Form form = new Form();
			form.Controls.Add(view);
			form.Show();
			return form;
		}

		/// <summary>
		/// Acts in the next modal dialog once it is shown.
		/// </summary>
		static void WhenDialogOpens(Action<Form> act)
		{
			// The timer ticks on the UI thread every 50 ms, even while ShowDialog runs its own
			// message loop, so it has to be set up before the call that opens the dialog.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The last open modal form is taken as the dialog; until one appears, the ticks do
				// nothing.
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog != null)
				{
					// The timer stops before acting, so the action runs once; setting DialogResult
					// in it closes the dialog and lets ShowDialog return.
					timer.Stop();
					act(dialog);
				}
			};
			timer.Start();
		}

		[Fact]
		public void DesignerShowsTheTreeAndItsGridEditsTheDefinition()
		{
			// Each test works in a fresh copy of the build files.
			string folder = BuildFiles.CreateFolder();
			BuildFile buildFile = ReadBuildFile(_runtime, Path.Combine(folder, "main.build"));
			IBuildFilePresenter presenter = (IBuildFilePresenter)_runtime.Presenters.GetService(typeof(IBuildFilePresenter));
			BuildFileViewEventArgs opened = null;
			presenter.OpenFile += (sender, e) => opened = e;
			presenter.BuildFile = buildFile;
			Form form = Show(presenter.View.Surface);
			TreeView tree = Find<TreeView>(presenter.View.Surface);
			PropertyGrid grid = Find<PropertyGrid>(presenter.View.Surface);

			TreeNode import = Node(tree, "Import");
			Assert.Equal("Project", import.Nodes[0].Text);
			Assert.Equal("Target", import.Nodes[0].Nodes[0].Text);
			// The import node and the imported elements beneath it are expected to be drawn in
			// different colors.
			Assert.NotEqual(import.ForeColor, import.Nodes[0].ForeColor);

			TargetBuildElement build = buildFile.Definition.Targets.Single(t => t.Name == "Build");
			// Selecting a node puts its Tag element into the grid; the first child of Build is the
			// Message element.
			tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Tag == build.ChildElements[0]);
			MessageBuildElement message = (MessageBuildElement)grid.SelectedObject;
			Assert.IsType<MessageImportanceTypeEditor>(TypeDescriptor.GetProperties(message)["Importance"].GetEditor(typeof(UITypeEditor)));
			tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Tag == build);
			Assert.IsType<TargetCollectionTypeEditor>(TypeDescriptor.GetProperties(grid.SelectedObject)["DependsOnTargets"].GetEditor(typeof(UITypeEditor)));

			int changes = 0;
			buildFile.Definition.Changed += delegate { changes++; };
			// Setting Text through its property descriptor raises Changed on the definition
			// exactly once, and the written XML carries the new value.
			TypeDescriptor.GetProperties(message)["Text"].SetValue(message, "Edited");
			IBuildElementToXmlTransformationService writer = (IBuildElementToXmlTransformationService)_runtime.RuntimeServices.GetService(typeof(IBuildElementToXmlTransformationService));
			string xml = new StreamReader(writer.Transform(buildFile.Definition, buildFile.BuildFilePath).BuildFile).ReadToEnd();

			Assert.Equal(1, changes);
			Assert.Contains("Text=\"Edited\"", xml);

			// Double-clicking the import asks to open the imported file in the designer view.
			DoubleClick(tree, import);
			Assert.Equal(Path.Combine(folder, "common.targets"), opened.BuildFilePath);
			Assert.Equal(BuildFileViewType.Designer, opened.View);

			buildFile.Definition = new BuildFileDefinition(buildFile.BuildFilePath);
			// After the definition is replaced with an empty one, Refresh is expected to clear the
			// tree.
			presenter.Refresh();
			Assert.Empty(tree.Nodes);
			form.Close();
		}

		[Fact]
		public void TargetExecutionListsSelectsAndRunsTargets()
		{
			string folder = BuildFiles.CreateFolder();
			string hello = Path.Combine(folder, "hello.build");
			// hello.build imports common.targets, which brings in Clean; Hello uses $(Who), and
			// Fail stops with an error.
			File.WriteAllText(hello, "<Project DefaultTargets='Hello' xmlns='" + BuildFiles.Namespace + "'><Import Project='common.targets' />"
				+ "<Target Name='Hello'><Message Text='Hello $(Who)' /></Target><Target Name='Fail'><Error Text='It broke' /></Target></Project>");
			Solution solution = _runtime.Solution;
			// Close and Open reset the shared solution left by earlier tests.
			solution.Close();
			solution.Open();
			solution.Project.BuildFiles.Add(ReadBuildFile(_runtime, hello));
			solution.Project.ExternalBuildProperties.Add(new ExternalBuildProperty("Who", "World"));
			// With imported targets hidden, the tree lists the file and then its own targets in
			// file order.
			_runtime.Options.ShowImportedTargets = false;
			ITargetExecutionPresenter presenter = (ITargetExecutionPresenter)_runtime.Presenters.GetService(typeof(ITargetExecutionPresenter));
			int selections = 0;
			presenter.SelectionChanged += delegate { selections++; };
			BuildFileViewEventArgs opened = null;
			presenter.OpenFile += (sender, e) => opened = e;
			Form form = Show(presenter.View.Surface);
			TreeView tree = Find<TreeView>(presenter.View.Surface);

			Assert.Equal(new[] { "hello.build", "Hello", "Fail" }, Nodes(tree.Nodes).Select(n => n.Text));
			// The selection is cleared and the count reset, so only the selection below is
			// counted; with nothing selected there is no build file and nothing to execute.
			tree.SelectedNode = null;
			selections = 0;
			Assert.Null(presenter.SelectedBuildFile);
			Assert.False(presenter.ExecuteBuildFile());

			_runtime.Options.ShowImportedTargets = true;
			// After the option is turned on, Refresh shows the imported Clean, listed before
			// Hello.
			presenter.Refresh();
			Assert.Equal(new[] { "hello.build", "Clean", "Hello", "Fail" }, Nodes(tree.Nodes).Select(n => n.Text));

			tree.SelectedNode = Node(tree, "Hello");
			Assert.Equal(hello, presenter.SelectedBuildFile.BuildFilePath);
			Assert.Equal(1, selections);
			// Running Hello substitutes the external property Who, giving "Hello World" in the
			// output.
			Assert.True(presenter.ExecuteBuildFile());
			Assert.Contains("Hello World", _runtime.Output.Text);

			tree.SelectedNode = Node(tree, "Fail");
			// A target that fails makes ExecuteBuildFile return false, and the error text still
			// reaches the output.
			Assert.False(presenter.ExecuteBuildFile());
			Assert.Contains("It broke", _runtime.Output.Text);

			tree.SelectedNode = Node(tree, "hello.build");
			// Selecting the file node runs the file as a whole, which here reaches its default
			// target Hello.
			Assert.True(presenter.ExecuteBuildFile());
			Assert.Contains("Hello World", _runtime.Output.Text);

			DoubleClick(tree, Node(tree, "Hello"));
			Assert.Equal(hello, opened.BuildFilePath);
			Assert.Equal(BuildFileViewType.Designer, opened.View);
			form.Close();
		}

		[Fact]
		public void TargetExecutionAddsRemovesBuildFilesAndEditsExternalProperties()
		{
			string folder = BuildFiles.CreateFolder();
			Solution solution = _runtime.Solution;
			solution.Close();
			solution.Open();
			solution.BuildFiles.Add(ReadBuildFile(_runtime, Path.Combine(folder, "main.build")));
			solution.BuildFiles.Add(ReadBuildFile(_runtime, Path.Combine(folder, "common.targets")));
			// Only common.targets, at index 1, goes into the project, so the add dialog is
			// expected to offer main.build alone.
			solution.Project.BuildFiles.Add(solution.BuildFiles[1]);
			ITargetExecutionPresenter presenter = (ITargetExecutionPresenter)_runtime.Presenters.GetService(typeof(ITargetExecutionPresenter));
			Form form = Show(presenter.View.Surface);
			TreeView tree = Find<TreeView>(presenter.View.Surface);

			WhenDialogOpens(dialog =>
			{
				ListBox list = (ListBox)dialog.Controls.Find("buildFilesListBox", true).Single();
				Assert.Equal(new[] { "main.build" }, list.Items.Cast<BuildFile>().Select(b => b.ToString()));
				list.SelectedIndex = 0;
				dialog.DialogResult = DialogResult.OK;
			});
			// The chosen file is added after the one already in the project, and the tree follows
			// in the same order.
			presenter.AddBuildFile();

			Assert.Equal(new[] { "common.targets", "main.build" }, solution.Project.BuildFiles.Select(b => b.ToString()));
			Assert.Equal(new[] { "common.targets", "main.build" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

			tree.SelectedNode = tree.Nodes[0];
			// Remove acts on the selected node, which is common.targets.
			presenter.RemoveBuildFile();
			Assert.Equal(new[] { "main.build" }, solution.Project.BuildFiles.Select(b => b.ToString()));

			WhenDialogOpens(dialog =>
			{
				// A name is typed and Add clicked before OK, so exactly one property named
				// Configuration should reach the project.
				dialog.Controls.Find("nameTextBox", true).Single().Text = "Configuration";
				((Button)dialog.Controls.Find("addButton", true).Single()).PerformClick();
				dialog.DialogResult = DialogResult.OK;
			});
			presenter.EditExternalBuildProperties();

			Assert.Equal("Configuration", solution.Project.ExternalBuildProperties.Single().Name);
			form.Close();
		}
	}
}
