/*
 * The class Visual Studio loads. Its attributes register the Target Execution tool window, the
 * General option page and the build file designer for the build file extensions; Initialize
 * starts the runtime and SolutionManager, registers the designer's factory, adds the menu command
 * that shows the tool window, and copies the runtime's output into an output window pane.
 */
using System;
using System.Runtime.InteropServices;

using AntEater.Integration.Attributes;
using AntEater.Integration.Editors;
using AntEater.Integration.OptionPages;
using AntEater.Integration.ToolWindows;
using AntEater.Runtime;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.Integration
{
	/// <summary>
	/// The AntEater package.
	/// </summary>
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[Guid(Guids.PackageId)]
	[ProvideMenuResource(Ressources.Package, 1)]
	[ProvideToolWindow(typeof(TargetExecutionToolWindow))]
	[ProvideOptionPage(typeof(GeneralOptionPage), Strings.ApplicationName, Strings.GeneralOptionName, Ressources.ApplicationName, Ressources.GeneralOptionName, true)]
	[ProvideEditorFactory(typeof(BuildFileEditorFactory), Ressources.BuildFileEditorName)]
	[ProvideEditorLogicalView(typeof(BuildFileEditorFactory), LogicalViewID.Designer)]
	[ProvideEditorExtension(typeof(BuildFileEditorFactory), Strings.BuildFileEditorBuildExtension, 50)]
	[ProvideEditorExtension(typeof(BuildFileEditorFactory), Strings.BuildFileEditorTargetsExtension, 50)]
	[ProvideEditorExtension(typeof(BuildFileEditorFactory), Strings.BuildFileEditorCSharpExtension, 50)]
	[ProvideEditorExtension(typeof(BuildFileEditorFactory), Strings.BuildFileEditorVisualBasicExtension, 50)]
	[ProvideEditorExtension(typeof(BuildFileEditorFactory), Strings.BuildFileEditorJSharpExtension, 50)]
	[ProvideEditorXmlDesignerView(typeof(BuildFileEditorFactory), LogicalViewID.Designer, Name = Strings.BuildFileEditorName, XmlNamespace = Strings.BuildFileEditorXmlNamespace)]
	[CLSCompliant(false)]
	public sealed class AntEaterPackage : Package
	{
		private BuildFileEditorFactory _editorFactory;
		private IVsOutputWindowPane _outputWindowPane;
		private int _outputWritten;

		/// <summary>
		/// Starts AntEater inside Visual Studio.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			IAntEaterRuntime runtime = AntEaterRuntime.Instance;
			SolutionManager.Initialize(this, runtime);

			_editorFactory = new BuildFileEditorFactory(runtime);
			RegisterEditorFactory(_editorFactory);

			Utilities.AddCommand(this, ShowTargetExecutionWindow, Commands.ShowTargetExecutionWindowCommand);

			IVsOutputWindow outputWindow = GetService(typeof(SVsOutputWindow)) as IVsOutputWindow;
			if (outputWindow != null)
			{
				Guid outputWindowId = Guids.OutputWindowIdGuid;
				outputWindow.CreatePane(ref outputWindowId, Strings.OutputWindowName, 1, 1);
				outputWindow.GetPane(ref outputWindowId, out _outputWindowPane);
				runtime.Output.Changed += OutputChanged;
			}
		}

		/// <summary>
		/// Stops tracking the solution.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && SolutionManager.GetInstance() != null)
			{
				SolutionManager.GetInstance().Dispose();
			}

			base.Dispose(disposing);
		}

		private void ShowTargetExecutionWindow(object sender, EventArgs e)
		{
			ToolWindowPane window = FindToolWindow(typeof(TargetExecutionToolWindow), 0, true);
			if (window == null || window.Frame == null)
			{
				throw new NotSupportedException("The Target Execution window cannot be created.");
			}

			ErrorHandler.ThrowOnFailure(((IVsWindowFrame)window.Frame).Show());
		}

		/// <summary>
		/// Writes what the output gained since the last call, or starts over when it was cleared.
		/// </summary>
		private void OutputChanged(object sender, EventArgs e)
		{
			string text = AntEaterRuntime.Instance.Output.Text;
			if (text.Length < _outputWritten)
			{
				_outputWindowPane.Clear();
				_outputWritten = 0;
			}

			_outputWindowPane.OutputString(text.Substring(_outputWritten));
			_outputWritten = text.Length;
		}
	}
}
