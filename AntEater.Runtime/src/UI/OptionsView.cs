/*
 * Shows the project's external build properties in a two-column list and edits them through a name
 * box, a value box and Add, Change and Remove buttons. Initialize takes the collection from the
 * runtime's project and listens to its Changed event. Edits go to the collection and its items,
 * never to the list, which is rebuilt from the collection in Initialize and whenever the
 * collection raises Changed.
 */
using System;
using System.Windows.Forms;
using AntEater.ComponentModel;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Lists the external build properties of the runtime's project, and adds, changes and removes them.
	/// </summary>
	public class OptionsView : ViewBase
	{
		private ExternalBuildPropertyCollection _externalBuildProperties;

		/// <summary>
		/// Initializes a new instance of the <see cref="OptionsView"/> class.
		/// </summary>
		public OptionsView()
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// Gets the external build properties edited.
		/// </summary>
		public ExternalBuildPropertyCollection ExternalBuildProperties
		{
			get { return _externalBuildProperties; }
		}

		private ExternalBuildProperty SelectedProperty
		{
			// Tag holds the property RefreshList stored on the row; MultiSelect is off, so at most
			// one row is selected.
			get { return propertiesListView.SelectedItems.Count > 0 ? (ExternalBuildProperty)propertiesListView.SelectedItems[0].Tag : null; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Binds the view to the external build properties of the runtime's project.
		/// </summary>
		/// <param name="context">The context.</param>
		public override void Initialize(PresenterContext context)
		{
			// The button handlers all use this field, so they depend on Initialize having run
			// first.
			_externalBuildProperties = context.Runtime.Solution.Project.ExternalBuildProperties;
			_externalBuildProperties.Changed += ExternalBuildPropertiesChanged;
			RefreshList();
		}

		private void RefreshList()
		{
			propertiesListView.Items.Clear();
			foreach (ExternalBuildProperty property in _externalBuildProperties)
			{
				ListViewItem item = new ListViewItem(new string[] { property.Name, property.Value });
				item.Tag = property;
				propertiesListView.Items.Add(item);
			}
			// Clearing the items drops the selection, so Change and Remove stay disabled until a
			// row is picked again; the text boxes keep their text.
			removeButton.Enabled = changeButton.Enabled = false;
		}

		#endregion

		#region Event handlers

		private void ExternalBuildPropertiesChanged(object sender, EventArgs e)
		{
			RefreshList();
		}

		private void SelectionChanged(object sender, EventArgs e)
		{
			ExternalBuildProperty property = SelectedProperty;
			removeButton.Enabled = changeButton.Enabled = property != null;
			if (property != null)
			{
				nameTextBox.Text = property.Name;
				valueTextBox.Text = property.Value;
			}
		}

		private void AddProperty(object sender, EventArgs e)
		{
			// An empty name is ignored, while an empty value is allowed; duplicate names are not
			// checked here.
			if (nameTextBox.Text.Length > 0)
				_externalBuildProperties.Add(new ExternalBuildProperty(nameTextBox.Text, valueTextBox.Text));
		}

		private void ChangeProperty(object sender, EventArgs e)
		{
			ExternalBuildProperty property = SelectedProperty;
			if (property != null && nameTextBox.Text.Length > 0)
			{
				// The item is changed in place; its row shows the new text only after RefreshList
				// runs.
				property.Name = nameTextBox.Text;
				property.Value = valueTextBox.Text;
			}
		}

		private void RemoveProperty(object sender, EventArgs e)
		{
			ExternalBuildProperty property = SelectedProperty;
			if (property != null)
				_externalBuildProperties.Remove(property);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.propertiesListView = new ListView();
			this.nameTextBox = new TextBox();
			this.valueTextBox = new TextBox();
			this.addButton = new Button();
			this.changeButton = new Button();
			this.removeButton = new Button();
			this.editPanel = new FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// propertiesListView
			// 
			this.propertiesListView.Columns.Add("Name", 150);
			this.propertiesListView.Columns.Add("Value", 200);
			this.propertiesListView.Dock = DockStyle.Fill;
			this.propertiesListView.FullRowSelect = true;
			this.propertiesListView.HideSelection = false;
			this.propertiesListView.MultiSelect = false;
			this.propertiesListView.Name = "propertiesListView";
			this.propertiesListView.View = View.Details;
			this.propertiesListView.SelectedIndexChanged += new EventHandler(this.SelectionChanged);
			// 
			// editPanel
			// 
			this.nameTextBox.Name = "nameTextBox";
			this.valueTextBox.Name = "valueTextBox";
			this.addButton.Name = "addButton";
			this.addButton.Text = "Add";
			this.addButton.Click += new EventHandler(this.AddProperty);
			this.changeButton.Name = "changeButton";
			this.changeButton.Text = "Change";
			this.changeButton.Click += new EventHandler(this.ChangeProperty);
			this.removeButton.Name = "removeButton";
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new EventHandler(this.RemoveProperty);
			this.editPanel.AutoSize = true;
			this.editPanel.Dock = DockStyle.Bottom;
			this.editPanel.Controls.AddRange(new Control[] { this.nameTextBox, this.valueTextBox, this.addButton, this.changeButton, this.removeButton });
			// 
			// OptionsView
			// 
			this.Controls.Add(this.propertiesListView);
			this.Controls.Add(this.editPanel);
			this.Name = "OptionsView";
			this.Size = new System.Drawing.Size(400, 300);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ListView propertiesListView;
		private TextBox nameTextBox;
		private TextBox valueTextBox;
		private Button addButton;
		private Button changeButton;
		private Button removeButton;
		private FlowLayoutPanel editPanel;

		#endregion
	}
}
