using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Lists build files and, under each, its targets; double-clicking a build file or target opens the file.
	/// </summary>
	public class TargetExecutionView : ViewBase
	{
		/// <summary>
		/// Occurs when the selected node changes.
		/// </summary>
		public event EventHandler<EventArgs> SelectionChanged;

		/// <summary>
		/// Occurs when the user opens a build file.
		/// </summary>
		public event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetExecutionView"/> class.
		/// </summary>
		public TargetExecutionView()
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// Gets the build file that is selected, or whose target is selected.
		/// </summary>
		public BuildFile SelectedBuildFile
		{
			get
			{
				TreeNode node = buildFilesTreeView.SelectedNode;
				if (node != null && node.Parent != null)
					node = node.Parent;
				return node != null ? (BuildFile)node.Tag : null;
			}
		}

		/// <summary>
		/// Gets the target that is selected, or <c>null</c>.
		/// </summary>
		public TargetBuildElement SelectedTarget
		{
			get
			{
				TreeNode node = buildFilesTreeView.SelectedNode;
				return node != null ? node.Tag as TargetBuildElement : null;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lists build files and their targets.
		/// </summary>
		/// <param name="buildFiles">The build files.</param>
		/// <param name="showImportedTargets">Whether the targets of imported build files are listed.</param>
		public void ShowBuildFiles(IEnumerable<BuildFile> buildFiles, bool showImportedTargets)
		{
			bool hadSelection = buildFilesTreeView.SelectedNode != null;
			buildFilesTreeView.BeginUpdate();
			buildFilesTreeView.Nodes.Clear();
			foreach (BuildFile buildFile in buildFiles)
			{
				TreeNode fileNode = buildFilesTreeView.Nodes.Add(buildFile.ToString());
				fileNode.Tag = buildFile;
				if (buildFile.Definition == null)
					continue;
				foreach (TargetBuildElement target in buildFile.Definition.Targets)
				{
					if (showImportedTargets || !target.IsImported)
					{
						TreeNode targetNode = fileNode.Nodes.Add(target.Name);
						targetNode.Tag = target;
						if (target.IsImported)
							targetNode.ForeColor = SystemColors.GrayText;
					}
				}
			}
			buildFilesTreeView.ExpandAll();
			buildFilesTreeView.EndUpdate();
			if (hadSelection)
				OnSelectionChanged();
		}

		/// <summary>
		/// Asks the user to choose one of some build files.
		/// </summary>
		/// <param name="buildFiles">The build files to choose from.</param>
		/// <returns>The chosen build file, or <c>null</c>.</returns>
		public BuildFile ChooseBuildFile(IEnumerable<BuildFile> buildFiles)
		{
			ListBox list = new ListBox();
			list.Name = "buildFilesListBox";
			foreach (BuildFile buildFile in buildFiles)
				list.Items.Add(buildFile);

			return ShowDialog(list, "Add Build File") == DialogResult.OK ? (BuildFile)list.SelectedItem : null;
		}

		/// <summary>
		/// Shows a control in a modal dialog with OK and Cancel buttons.
		/// </summary>
		/// <param name="content">The control.</param>
		/// <param name="caption">The caption of the dialog.</param>
		/// <returns>How the dialog was closed.</returns>
		public DialogResult ShowDialog(Control content, string caption)
		{
			using (Form dialog = new Form())
			{
				FlowLayoutPanel buttons = new FlowLayoutPanel();
				Button okButton = new Button();
				Button cancelButton = new Button();
				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				cancelButton.Text = "Cancel";
				cancelButton.DialogResult = DialogResult.Cancel;
				buttons.Controls.AddRange(new Control[] { okButton, cancelButton });
				buttons.AutoSize = true;
				buttons.Dock = DockStyle.Bottom;
				buttons.FlowDirection = FlowDirection.RightToLeft;
				content.Dock = DockStyle.Fill;

				dialog.Text = caption;
				dialog.Controls.Add(content);
				dialog.Controls.Add(buttons);
				dialog.AcceptButton = okButton;
				dialog.CancelButton = cancelButton;
				dialog.StartPosition = FormStartPosition.CenterParent;
				return dialog.ShowDialog();
			}
		}

		private void OnSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Event handlers

		private void NodeSelected(object sender, TreeViewEventArgs e)
		{
			OnSelectionChanged();
		}

		private void NodeDoubleClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			buildFilesTreeView.SelectedNode = e.Node;
			if (OpenFile != null && SelectedBuildFile != null)
				OpenFile(this, new BuildFileViewEventArgs(SelectedBuildFile.BuildFilePath, BuildFileViewType.Designer));
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.buildFilesTreeView = new TreeView();
			this.SuspendLayout();
			// 
			// buildFilesTreeView
			// 
			this.buildFilesTreeView.Dock = DockStyle.Fill;
			this.buildFilesTreeView.HideSelection = false;
			this.buildFilesTreeView.Name = "buildFilesTreeView";
			this.buildFilesTreeView.AfterSelect += new TreeViewEventHandler(this.NodeSelected);
			this.buildFilesTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.NodeDoubleClicked);
			// 
			// TargetExecutionView
			// 
			this.Controls.Add(this.buildFilesTreeView);
			this.Name = "TargetExecutionView";
			this.Size = new Size(300, 400);
			this.ResumeLayout(false);
		}

		private TreeView buildFilesTreeView;

		#endregion
	}
}
