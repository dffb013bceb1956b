#region Using

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;

#endregion

namespace AntEater.ComponentModel.BuildElements.Design
{
	/// <summary>
	/// Edits a <see cref="TargetCollection"/> in a drop-down checklist of the targets of its build file definition.
	/// </summary>
	public class TargetCollectionTypeEditor : UITypeEditor
	{
		#region Override

		/// <summary>
		/// Gets the editor style: a drop-down.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the checklist; checking or unchecking a target edits the collection itself.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The <see cref="TargetCollection"/> to edit.</param>
		/// <returns>The same collection.</returns>
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (provider == null) {
				throw new ArgumentNullException("provider");
			}

			TargetCollection targets = value as TargetCollection;
			IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (targets != null && editorService != null) {
				using (TargetCollectionTypeEditorUI editor = new TargetCollectionTypeEditorUI(targets, targets.BuildFileDefinition)) {
					editorService.DropDownControl(editor);
				}
			}

			return value;
		}

		#endregion
	}
}
