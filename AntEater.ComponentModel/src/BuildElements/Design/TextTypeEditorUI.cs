/*
 * Hosts a pop-up editor for one text value. The constructor loads the starting text into a
 * multiline text box. Typing in the box marks the editor dirty, which enables Apply. Apply copies
 * the box text into PropertyValue and then raises EditComplete, while Cancel only raises
 * EditComplete. RefreshPropertyValueTextBox is the one path that pushes PropertyValue into the
 * box, and it detaches TextChanged while doing so, so only typed edits count as dirty.
 */
using System;
using System.Windows.Forms;

namespace AntEater.ComponentModel.BuildElements.Design
{
    /// <summary>
    /// Provides the user interface for editing the <see cref="Text"/> <see cref="Type"/> property values.
    /// </summary>
    public class TextTypeEditorUI : UserControl
    {
        /// <summary>
        /// Occurs when editing is complete (when either the applyToolStripButton or cancelToolStripButton is clicked.
        /// </summary>
        public event EventHandler EditComplete;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextTypeEditorUI"/> class.
        /// </summary>
        /// <param name="text">The initial text to load into the properties editor.</param>
        public TextTypeEditorUI(string text)
        {
            // The value must be stored before InitializeComponent and the refresh below, because
            // RefreshPropertyValueTextBox reads PropertyValue into the box.
            this._propertyValue = text;
            InitializeComponent();

            // The keys "Apply" and "Cancel" must match the names given to the image list entries
            // in InitializeComponent, or the buttons show no image.
            this.editToolStrip.ImageList = this.editToolStripImageList;
            this.applyToolStripButton.ImageKey = "Apply";
            this.cancelToolStripButton.ImageKey = "Cancel";

            RefreshPropertyValueTextBox();
        }

        #region Properties

        /// <summary>
        /// Gets the property value of the editor, which is used to update the value of the property being edited.
        /// </summary>
        /// <value>The property value.</value>
        public string PropertyValue
        {
            get { return _propertyValue; }
            protected set
            {
                _propertyValue = value;
                // Refreshing also resets IsDirty to false, so setting a value makes it count as
                // applied.
                RefreshPropertyValueTextBox();
            }
        }

        private string _propertyValue;

        /// <summary>
        /// Gets a value indicating whether <see cref="PropertyValue"/> has been changed, but not applied.
        /// </summary>
        /// <value><c>true</c> if dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                // Apply is enabled only while there are unapplied edits, so it starts disabled and
                // turns on with the first keystroke.
                this.applyToolStripButton.Enabled = _isDirty;
            }
        }

        private bool _isDirty;
        #endregion

        /// <summary>
        /// Refreshes the text box with the <see cref="PropertyValue"/>.
        /// </summary>
        public void RefreshPropertyValueTextBox()
        {
            // Detaching first keeps the Clear and Text assignment below from firing
            // PropertyValueChanged, which would mark the editor dirty for a value that was not
            // typed.
            this.propertyValueTextBox.TextChanged -= new EventHandler(PropertyValueChanged);
            this.propertyValueTextBox.Clear();
            IsDirty = false;

            this.propertyValueTextBox.Text = PropertyValue;

            this.propertyValueTextBox.TextChanged += new EventHandler(PropertyValueChanged);
            Refresh();
        }

        /// <summary>
        /// Raises the <see cref="EditComplete"/> event.
        /// </summary>
        protected void OnEditComplete()
        {
            if (this.EditComplete != null)
                this.EditComplete(this, new EventArgs());
        }

        private void PropertyValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void ApplyPropertyValueChanges(object sender, EventArgs e)
        {
            // Setting PropertyValue refreshes the box and clears IsDirty before listeners hear
            // EditComplete.
            PropertyValue = this.propertyValueTextBox.Text;
            OnEditComplete();
        }

        private void CancelPropertyValueChanges(object sender, EventArgs e)
        {
            // Cancel leaves PropertyValue and the box as they are, so the typed text and IsDirty
            // stay until the next refresh.
            OnEditComplete();
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextTypeEditorUI));
            this.editToolStrip = new System.Windows.Forms.ToolStrip();
            this.cancelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.applyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.propertyValueTextBox = new System.Windows.Forms.TextBox();
            this.editToolStripImageList = new System.Windows.Forms.ImageList(this.components);
            this.editToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // editToolStrip
            // 
            this.editToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.editToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancelToolStripButton,
            this.applyToolStripButton});
            this.editToolStrip.Location = new System.Drawing.Point(0, 0);
            this.editToolStrip.Name = "editToolStrip";
            this.editToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.editToolStrip.Size = new System.Drawing.Size(298, 25);
            this.editToolStrip.TabIndex = 1;
            // 
            // cancelToolStripButton
            // 
            this.cancelToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cancelToolStripButton.Name = "cancelToolStripButton";
            this.cancelToolStripButton.Size = new System.Drawing.Size(43, 22);
            this.cancelToolStripButton.Text = "Cancel";
            this.cancelToolStripButton.Click += new System.EventHandler(this.CancelPropertyValueChanges);
            // 
            // applyToolStripButton
            // 
            this.applyToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.applyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.applyToolStripButton.Name = "applyToolStripButton";
            this.applyToolStripButton.Size = new System.Drawing.Size(38, 22);
            this.applyToolStripButton.Text = "Apply";
            this.applyToolStripButton.Click += new System.EventHandler(this.ApplyPropertyValueChanges);
            // 
            // propertyValueTextBox
            // 
            this.propertyValueTextBox.AcceptsReturn = true;
            this.propertyValueTextBox.AcceptsTab = true;
            this.propertyValueTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyValueTextBox.Location = new System.Drawing.Point(0, 25);
            this.propertyValueTextBox.Multiline = true;
            this.propertyValueTextBox.Name = "propertyValueTextBox";
            this.propertyValueTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.propertyValueTextBox.Size = new System.Drawing.Size(298, 234);
            this.propertyValueTextBox.TabIndex = 2;
            // 
            // editToolStripImageList
            // 
            this.editToolStripImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("editToolStripImageList.ImageStream")));
            this.editToolStripImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.editToolStripImageList.Images.SetKeyName(0, "Cancel");
            this.editToolStripImageList.Images.SetKeyName(1, "Apply");
            // 
            // TextTypeEditorUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyValueTextBox);
            this.Controls.Add(this.editToolStrip);
            this.Name = "TextTypeEditorUI";
            this.Size = new System.Drawing.Size(298, 259);
            this.editToolStrip.ResumeLayout(false);
            this.editToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip editToolStrip;
        private System.Windows.Forms.ToolStripButton applyToolStripButton;
        private System.Windows.Forms.ToolStripButton cancelToolStripButton;
        private System.Windows.Forms.TextBox propertyValueTextBox;
        private System.Windows.Forms.ImageList editToolStripImageList;
    }
}
