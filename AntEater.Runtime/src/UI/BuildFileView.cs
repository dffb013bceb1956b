using System;
using System.Drawing;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Shows a build file's element tree beside a property grid for the selected element.
	/// Imported elements hang under their Import and are greyed; double-clicking a loaded Import opens its file.
	/// </summary>
	public class BuildFileView : ViewBase
	{
		/// <summary>
		/// Occurs when the user opens an imported build file.
		/// </summary>
		public event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFileView"/> class.
		/// </summary>
		public BuildFileView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the element tree of a definition.
		/// </summary>
		/// <param name="definition">The definition, or <c>null</c> for none.</param>
		public void ShowDefinition(BuildFileDefinition definition)
		{
			elementsTreeView.BeginUpdate();
			elementsTreeView.Nodes.Clear();
			if (definition != null)
				AddNodes(elementsTreeView.Nodes, definition.RootBuildElement);
			elementsTreeView.ExpandAll();
			elementsTreeView.EndUpdate();
			propertyGrid.SelectedObject = null;
		}

		private static void AddNodes(TreeNodeCollection nodes, IContainerBuildElement container)
		{
			foreach (IBuildElement element in container.ChildElements)
			{
				TreeNode node = nodes.Add(element.ToString());
				node.Tag = element;
				if (element.IsImported)
					node.ForeColor = SystemColors.GrayText;

				ImportBuildElement import = element as ImportBuildElement;
				IContainerBuildElement childContainer = element as IContainerBuildElement;
				if (import != null)
					AddNodes(node.Nodes, import.ImportedRootBuildElement);
				else if (childContainer != null)
					AddNodes(node.Nodes, childContainer);
			}
		}

		private void NodeSelected(object sender, TreeViewEventArgs e)
		{
			propertyGrid.SelectedObject = e.Node.Tag;
		}

		private void NodeDoubleClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			ImportBuildElement import = e.Node.Tag as ImportBuildElement;
			if (import != null && import.Loaded && OpenFile != null)
				OpenFile(this, new BuildFileViewEventArgs(import.ImportedRootBuildElement.BuildFilePath, BuildFileViewType.Designer));
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.splitContainer = new SplitContainer();
			this.elementsTreeView = new TreeView();
			this.propertyGrid = new PropertyGrid();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.elementsTreeView);
			this.splitContainer.Panel2.Controls.Add(this.propertyGrid);
			// 
			// elementsTreeView
			// 
			this.elementsTreeView.Dock = DockStyle.Fill;
			this.elementsTreeView.HideSelection = false;
			this.elementsTreeView.Name = "elementsTreeView";
			this.elementsTreeView.AfterSelect += new TreeViewEventHandler(this.NodeSelected);
			this.elementsTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.NodeDoubleClicked);
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.Name = "propertyGrid";
			// 
			// BuildFileView
			// 
			this.Controls.Add(this.splitContainer);
			this.Name = "BuildFileView";
			this.Size = new Size(600, 400);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private SplitContainer splitContainer;
		private TreeView elementsTreeView;
		private PropertyGrid propertyGrid;

		#endregion
	}
}
