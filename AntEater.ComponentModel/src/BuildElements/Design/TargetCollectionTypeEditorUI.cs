/*
 * A checklist control for choosing targets by name. It lists the targets of a build file
 * definition in Local and Imported groups, and adds a Missing group for selected names that the
 * definition does not contain. The constructor stores the caller's TargetCollection and
 * definition, then Refresh rebuilds the list. Checking or unchecking an item edits that same
 * collection directly, so the caller sees each change without copying results back. EditComplete
 * is raised only through OnEditComplete.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AntEater.ComponentModel.BuildElements;

#endregion

namespace AntEater.ComponentModel.BuildElements.Design
{
   /// <summary>
   /// The user control responsible for selecting project targets
   /// </summary>
   public partial class TargetCollectionTypeEditorUI : UserControl      
   {
		#region Events
      
      /// <summary>
      /// Occurs when the editor has finished
      /// </summary>
      public event EventHandler EditComplete;
		
		#endregion

      #region Fields
      
      /// <summary>
      /// Holds the caller's instance rather than a copy; TargetChecked adds names to it and removes
      /// names from it.
      /// </summary>
      TargetCollection _selectedTargets;
      BuildFileDefinition _buildFileDefinition;
      
      #endregion

		#region Constructors

      /// <summary>
      /// Instantiates a new instace of TargetCollectionTypeEditorUI with the specified targets and data context
      /// </summary>
      /// <param name="targets">The existing collection of targets to start with</param>
      /// <param name="buildFileDefinition">The existing build file definition to populate targets from</param>
      public TargetCollectionTypeEditorUI(TargetCollection targets, BuildFileDefinition buildFileDefinition)
      {
         InitializeComponent();

         // Store the selected targets
         _selectedTargets = targets;
         _buildFileDefinition = buildFileDefinition;
         // Fills the list at once. A later change to BuildFileDefinition does not refill it until
         // Refresh is called again.
         this.Refresh();
      }
		
		#endregion
		
		#region Methods

		#region Public Methods

		/// <summary>
		/// Refreshes the data within control fields
		/// </summary>
		public override void Refresh()
		{
         // Setup the target editor
         RefreshListBox();
			
			base.Refresh();
		}

      #endregion

		#region Protected Methods
		
		/// <summary>
		/// Invokes the EditComplete event
		/// </summary>
		protected void OnEditComplete()
		{
			// Call the edit complete
			if (EditComplete != null)
				this.EditComplete(this, new System.EventArgs());
		}
		
		#endregion
		
		#region Private Methods

      /// <summary>
      /// Refresh the list box
      /// </summary>
      void RefreshListBox()
      {
         // The fill checks items itself, so only the user's checks may reach TargetChecked.
         targetsListView.ItemChecked -= new ItemCheckedEventHandler(TargetChecked);
         // Bind the target box
         targetsListView.Items.Clear();
         // Items and groups are both cleared so that each refresh rebuilds from scratch instead of
         // adding duplicate groups and entries.
         targetsListView.Groups.Clear();
         ListViewGroup missingTargetGroup = new ListViewGroup("Missing Targets");
         ListViewGroup localTargetGroup = new ListViewGroup("Local Targets");
         ListViewGroup importTargetGroup = new ListViewGroup("Imported Targets");
         // Collects the names shown from the definition, so the second loop can tell which
         // selected names have no matching target.
         List<string> itemString = new List<string>();
         targetsListView.Groups.Add(missingTargetGroup);
         targetsListView.Groups.Add(localTargetGroup);
         targetsListView.Groups.Add(importTargetGroup);

         // We need to add the targets in the current project first
         foreach (TargetBuildElement target in _buildFileDefinition.Targets)
         {
            // Setup the display item and we need to display the check status
            ListViewItem item = new ListViewItem(target.Name);
            // An item starts checked when its name is already in the selection.
            item.Checked = this.SelectedTargets.Contains(target.Name);

            // Check if the target was imported or not
            if (!target.IsImported)
               item.Group = localTargetGroup;
            else
               item.Group = importTargetGroup;
            
            // These keys must match the key names given to the small image list, or the item shows
            // no icon.
            item.ImageKey = "Target";
            targetsListView.Items.Add(item);
            itemString.Add(item.Text);
         }

         // Now, we need to show the targets that could not be located in this project
         foreach (string targetName in this.SelectedTargets)
         {
            // Example: the definition has build and clean, and the selection holds clean and
            // deploy. Build is listed unchecked, clean is checked, and deploy is checked under
            // Missing Targets.
            if (!itemString.Contains(targetName))
            {
               // Setup the display item and we need to display the check status
               ListViewItem item = new ListViewItem(targetName);
               item.Checked = true;
               item.Group = missingTargetGroup;
               item.ImageKey = "MissingTarget";
               targetsListView.Items.Add(item);
            }
         }

         // Widens the single name column to fit the longest name listed.
         targetsListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
         targetsListView.ItemChecked += new ItemCheckedEventHandler(TargetChecked);
      }
		
		#endregion

      #region Event Handlers

      /// <summary>
      /// Occurs when a target in the target list is checked
      /// </summary>
      /// <param name="sender">The sender of this event</param>
      /// <param name="e">A <see cref="ItemCheckedEventArgs"/> that contains the event data</param>
      void TargetChecked(object sender, ItemCheckedEventArgs e)
      {
         // Check the target
         if (e.Item.Checked)
            this.SelectedTargets.Add(e.Item.Text);
         else
            this.SelectedTargets.Remove(e.Item.Text);
      }

		#endregion

		#endregion

      #region Properties

		/// <summary>
		/// The selected targets
		/// </summary>
		public TargetCollection SelectedTargets
		{
			get { return _selectedTargets; }
		}

		/// <summary>
		/// The build file definition to use
		/// </summary>
		public BuildFileDefinition BuildFileDefinition
		{
			get { return _buildFileDefinition; }
			set { _buildFileDefinition = value; }
		}

      #endregion
   }
}
