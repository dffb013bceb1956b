namespace AntEater.ComponentModel.BuildElements.Design
{
   partial class TargetCollectionTypeEditorUI
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
            components.Dispose();

         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TargetCollectionTypeEditorUI));
         this.targetsListView = new System.Windows.Forms.ListView();
         this.targetNameColumnHeader = new System.Windows.Forms.ColumnHeader();
         this.smallImageList = new System.Windows.Forms.ImageList(this.components);
         this.SuspendLayout();
         // 
         // targetsListView
         // 
         this.targetsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.targetsListView.CheckBoxes = true;
         this.targetsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.targetNameColumnHeader});
         this.targetsListView.Dock = System.Windows.Forms.DockStyle.Fill;
         this.targetsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.targetsListView.Location = new System.Drawing.Point(0, 0);
         this.targetsListView.MultiSelect = false;
         this.targetsListView.Name = "targetsListView";
         this.targetsListView.Size = new System.Drawing.Size(345, 353);
         this.targetsListView.SmallImageList = this.smallImageList;
         this.targetsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this.targetsListView.TabIndex = 0;
         this.targetsListView.UseCompatibleStateImageBehavior = false;
         this.targetsListView.View = System.Windows.Forms.View.Details;
         this.targetsListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.TargetChecked);
         // 
         // targetNameColumnHeader
         // 
         this.targetNameColumnHeader.Text = "Name";
         // 
         // smallImageList
         // 
         this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
         this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
         this.smallImageList.Images.SetKeyName(0, "Target");
         this.smallImageList.Images.SetKeyName(1, "MissingTarget");
         // 
         // TargetCollectionTypeEditorUI
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.targetsListView);
         this.Name = "TargetCollectionTypeEditorUI";
         this.Size = new System.Drawing.Size(345, 353);
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.ListView targetsListView;
      private System.Windows.Forms.ColumnHeader targetNameColumnHeader;
      private System.Windows.Forms.ImageList smallImageList;
   }
}
