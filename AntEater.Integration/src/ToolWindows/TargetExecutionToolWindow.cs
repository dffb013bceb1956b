/*
 * Hosts the target execution presenter's view as a Visual Studio tool window and connects its
 * toolbar commands to that presenter. The constructor fetches the runtime singleton and the
 * presenter. OnToolWindowCreated then registers the commands, subscribes to solution, selection
 * and open-file events, and refreshes the presenter. Each command pairs an execute handler with an
 * optional query handler that sets the command's Visible flag from the selection or the solution
 * state. Commands must be registered before any query runs, because the query handlers look up
 * their commands through Utilities.GetCommand.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AntEater.ComponentModel;
using AntEater.Runtime;
using AntEater.Runtime.UI;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.Integration.ToolWindows
{
	/// <summary>
	/// Ties the class to the tool window id constant, which is how the shell identifies this
	/// window.
	/// </summary>
	[Guid(Guids.TargetExecutionToolWindowId)]
	public class TargetExecutionToolWindow : ToolWindowPane
	{
		private const int TargetExecutionWindowBitmap = Ressources.TargetExecutionBitmap;
		/// <summary>
		/// Index 0 selects the first image of the bitmap resource.
		/// </summary>
		private const int TargetExecutionWindowIndex = 0;

		private const int TargetExecutionWindowToolbarId = Commands.TargetExecutionToolbar;
		private const int ExecuteBuildFileCommandId = Commands.ExecuteBuildFileCommand;
		private const int AddBuildFileCommandId = Commands.AddBuildFileCommand;
		private const int RemoveBuildFileCommandId = Commands.RemoveBuildFileCommand;
		private const int RefreshCommandId = Commands.RefreshCommand;
		private const int EditExternalBuildPropertiesCommandId = Commands.EditExternalBuildPropertiesCommand;
		private const int ViewDesignerBuildFileCommandId = Commands.DesignerViewBuildFileCommand;
		private const int ViewCodeBuildFileCommandId = Commands.CodeViewBuildFileCommand;

		/// <summary>
		/// Window and all the handlers use this without a null check, so an
		/// ITargetExecutionPresenter must be registered with the runtime before the window is
		/// created.
		/// </summary>
		private ITargetExecutionPresenter _presenter;
		private IAntEaterRuntime _runtime;

		public TargetExecutionToolWindow() : base(null)
		{
			Caption = "Target Execution Window";
			BitmapResourceID = TargetExecutionWindowBitmap;
			BitmapIndex = TargetExecutionWindowIndex;
			ToolBar = Utilities.CreateCommandId(TargetExecutionWindowToolbarId);
			// Places the command toolbar along the top edge of the window.
			ToolBarLocation = (int) VSTWT_LOCATION.VSTWT_TOP;

			_runtime = AntEaterRuntime.Instance;
			_presenter = _runtime.Presenters.GetService(typeof(ITargetExecutionPresenter)) as ITargetExecutionPresenter;
		}

		#region Properties

		/// <summary>
		/// The shell displays whatever this returns, so the window's content is the presenter's
		/// view surface.
		/// </summary>
		public override IWin32Window Window
		{
			get
			{
				return _presenter.View.Surface;
			}
		}

		#endregion Properties

		#region Methods

		public override void OnToolWindowCreated()
		{
			base.OnToolWindowCreated();

			// Commands are added before the event subscriptions so that the query handlers those
			// events call can find them.
			InitializeCommands();

			_runtime.Solution.Changed += SolutionChanged;

			_presenter.SelectionChanged += PresenterSelectionChanged;
			_presenter.OpenFile += PresenterOpenFile;

			// Fills the presenter once at creation; later refreshes come from the Refresh command.
			_presenter.Refresh();
		}

		/// <summary>
		/// The Refresh command is registered with only an execute handler, so no query handler
		/// changes its visibility; the other six each get a matching query handler.
		/// </summary>
		private void InitializeCommands()
		{
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { ExecuteBuildFile(sender, e); }, delegate(object sender, EventArgs e) { QueryExecuteBuildFile(sender, e); }, ExecuteBuildFileCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { AddBuildFile(sender, e); }, delegate(object sender, EventArgs e) { QueryAddBuildFile(sender, e); }, AddBuildFileCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { RemoveBuildFile(sender, e); }, delegate(object sender, EventArgs e) { QueryRemoveBuildFile(sender, e); }, RemoveBuildFileCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { Refresh(sender, e); }, RefreshCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { EditExternalBuildProperties(sender, e); }, delegate(object sender, EventArgs e) { QueryEditExternalBuildProperties(sender, e); }, EditExternalBuildPropertiesCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { ViewDesignerBuildFile(sender, e); }, delegate(object sender, EventArgs e) { QueryViewDesignerBuildFile(sender, e); }, ViewDesignerBuildFileCommandId);
			Utilities.AddCommand(this, delegate(object sender, EventArgs e) { ViewCodeBuildFile(sender, e); }, delegate(object sender, EventArgs e) { QueryViewCodeBuildFile(sender, e); }, ViewCodeBuildFileCommandId);
		}

		#endregion Methods

		#region Events

		#region Solution Events

		private void PresenterOpenFile(object sender, BuildFileViewEventArgs e)
		{
			SolutionManager.GetInstance().OpenFile(e.BuildFilePath, e.View);
		}

		/// <summary>
		/// Only the execute, add and remove commands are re-evaluated here; the edit and view
		/// commands change visibility only through their own query callbacks.
		/// </summary>
		private void SolutionChanged(object sender, EventArgs e)
		{
			QueryExecuteBuildFile(sender, e);
			QueryAddBuildFile(sender, e);
			QueryRemoveBuildFile(sender, e);
		}

		#endregion Solution Events

		#region Presenter Events

		private void PresenterSelectionChanged(object sender, EventArgs e)
		{
			QueryExecuteBuildFile(sender, e);
			QueryAddBuildFile(sender, e);
			QueryRemoveBuildFile(sender, e);
		}
		#endregion Presenter Events

		#region Execute, Add and Remove Build File Events

		private void ExecuteBuildFile(object sender, EventArgs e)
		{
			_presenter.ExecuteBuildFile();
		}

		private void AddBuildFile(object sender, EventArgs e)
		{
			_presenter.AddBuildFile();
		}

		private void RemoveBuildFile(object sender, EventArgs e)
		{
			_presenter.RemoveBuildFile();
		}

		private void Refresh(object sender, EventArgs e)
		{
			// The solution manager is refreshed first so that the presenter then reads the updated
			// solution.
			SolutionManager.GetInstance().Refresh();
			_presenter.Refresh();
		}

		private void ViewDesignerBuildFile(object sender, EventArgs e)
		{
			// Depends on a selected build file; this command is visible only when
			// SelectedBuildFile is not null.
			SolutionManager.GetInstance().OpenFile(_presenter.SelectedBuildFile.BuildFilePath, BuildFileViewType.Designer);
		}

		private void ViewCodeBuildFile(object sender, EventArgs e)
		{
			SolutionManager.GetInstance().OpenFile(_presenter.SelectedBuildFile.BuildFilePath, BuildFileViewType.Source);
		}

		#endregion Execute, Add and Remove Build File Events

		#region External Build Projects Events

		private void EditExternalBuildProperties(object sender, EventArgs e)
		{
			_presenter.EditExternalBuildProperties();
		}

		#endregion External Build Projects Events

		#region Query Events

		private void QueryExecuteBuildFile(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, ExecuteBuildFileCommandId);
			menuCommand.Visible = _presenter.SelectedBuildFile != null;
		}

		private void QueryAddBuildFile(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, AddBuildFileCommandId);
			// The add command shows only when the solution has build files; with a count of 0 it
			// is hidden.
			menuCommand.Visible = _runtime.Solution.BuildFiles.Count > 0;
		}

		private void QueryRemoveBuildFile(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, RemoveBuildFileCommandId);
			menuCommand.Visible = _presenter.SelectedBuildFile != null;
		}

		private void QueryEditExternalBuildProperties(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, EditExternalBuildPropertiesCommandId);
			// Visible only while a solution is open.
			menuCommand.Visible = _runtime.Solution.IsOpen;
		}

		private void QueryViewDesignerBuildFile(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, ViewDesignerBuildFileCommandId);
			menuCommand.Visible = _presenter.SelectedBuildFile != null;
		}

		private void QueryViewCodeBuildFile(object sender, EventArgs e)
		{
			MenuCommand menuCommand = Utilities.GetCommand(this, ViewCodeBuildFileCommandId);
			menuCommand.Visible = _presenter.SelectedBuildFile != null;
		}

		#endregion Query Events

		#endregion Events
	}
}
