#region Using

using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace AntEater.ComponentModel.BuildElements.Design
{
	/// <summary>
	/// The message importance can be set to: high, normal or low
	/// </summary>
	public class MessageImportanceTypeEditor : UITypeEditor
	{
		#region Variables

		private IWindowsFormsEditorService _editorService;

		#endregion

		#region Properties
		public IWindowsFormsEditorService EditorService {
			get {
				return this._editorService;
			}
			set {
				this._editorService = value;
			}
		}
		#endregion

		#region Override

		/// <summary>
		/// Gets the editor style used by the <see cref="EditValue"/> method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>
		/// A <see cref="UITypeEditorEditStyle"/> value that indicates the style of editor used by 
		/// <see cref="EditValue"/>. If the <see cref="UITypeEditor"/> does not support this method, 
		/// then <see cref="GetEditStyle"/> returns <see cref="UITypeEditorEditStyle.None"/>.
		/// </returns>
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by <see cref="GetEditStyle"/>.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value) {
			if (context == null) {
				throw new ArgumentNullException("context");
			}
			
			if (provider == null) {
				throw new ArgumentNullException("provider");
			}
			
			string updatedValue = value as string;
			
			if (value == null || updatedValue != null) {
				this.EditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

				if (this.EditorService != null) {
					// The ListBox UI uses the same string as the original values
					ListBox list = new ListBox();
					list.BorderStyle = BorderStyle.None;

					list.Items.Add("(none)");
					list.Items.Add("high");
					list.Items.Add("normal");
					list.Items.Add("low");
					
					if (updatedValue != null) { // there's data in there but it's a different case
						updatedValue = updatedValue.ToLowerInvariant();
						if (list.Items.Contains(updatedValue)) {
							list.SelectedIndex = list.Items.IndexOf(updatedValue);
						}
						else {
							list.Items.Add(updatedValue); // value that doesn't really exist
							list.SelectedIndex = 4; // the last item, but that is last so the constant is too ugly to use
						}
					}
					else {
						list.SelectedIndex = 0;
					}
					
					list.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
					
					this.EditorService.DropDownControl(list);
					
					if (list.SelectedIndex != -1) {
						updatedValue = list.SelectedItem.ToString();
					
						if(String.Compare(updatedValue, "(none)") == 0) {
							value = null;
						}
						else {
							value = updatedValue;
						}
					}
					list.Dispose();
				}
			}

			return value;
		}
		#endregion

		#region Event handlers
		private void SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.EditorService.CloseDropDown();
		}
		#endregion

	}
}
