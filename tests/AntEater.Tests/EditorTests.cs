/*
 * Exercises the property grid's type editors by calling EditValue directly. EditorService returns
 * itself when asked for IWindowsFormsEditorService, and DropDownControl passes the editor's
 * control to the test's OnDropDown action. That action inspects the list and changes the selection
 * before EditValue returns, and the test then checks the value it got back. FakeContext gives the
 * editor a descriptor context whose members return null or do nothing. The text editor test drives
 * its TextBox and ToolStrip buttons directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using AntEater.ComponentModel.BuildElements.Design;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// The property grid's editors, driven under Xvfb.
	/// </summary>
	public class EditorTests
	{
		/// <summary>
		/// Plays the property grid: it hands the editor its drop-down and lets the test act in it.
		/// </summary>
		class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			/// <summary>
			/// DropDownControl calls this without a check, so each test sets it before calling
			/// EditValue.
			/// </summary>
			public Action<Control> OnDropDown;

			/// <summary>
			/// Only the editor service type is answered; any other type gives null.
			/// </summary>
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public void DropDownControl(Control control) { OnDropDown(control); }
			/// <summary>
			/// DropDownControl returns only after OnDropDown has run, so there is no open drop-down
			/// left to close.
			/// </summary>
			public void CloseDropDown() { }
			/// <summary>
			/// No dialog is shown; None is returned at once.
			/// </summary>
			public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
		}

		[Fact]
		public void TargetChecklistShowsLocalImportedAndMissingTargetsAndEditsTheCollection()
		{
			BuildFileDefinition definition = ComponentModelTests.CreateDefinition();
			TargetBuildElement build = definition.Targets.Single(t => t.Name == "Build");
			// Deploy is not a target anywhere in the definition, Clean comes from the import and
			// Build is the local target not yet in the collection, which gives the three groups
			// and checked states expected below.
			build.DependsOnTargets.AddRange(new[] { "Clean", "Deploy" });
			EditorService service = new EditorService();
			service.OnDropDown = delegate(Control control)
			{
				ListView list = control.Controls.OfType<ListView>().Single();
				// Items are sorted before the comparison, so the order the editor lists them in
				// does not matter.
				Assert.Equal(new[] { "Build:Local Targets:False", "Clean:Imported Targets:True", "Deploy:Missing Targets:True" },
					list.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.Group.Header + ":" + i.Checked).OrderBy(s => s));

				// Deploy is unchecked and Build checked while the drop-down is open; once
				// EditValue returns, the same collection should hold exactly Build and Clean.
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Deploy").Checked = false;
				list.Items.Cast<ListViewItem>().Single(i => i.Text == "Build").Checked = true;
			};

			// The context is null here; the collection itself is passed in and is expected back as
			// the same object, edited in place.
			object value = new TargetCollectionTypeEditor().EditValue(null, service, build.DependsOnTargets);

			Assert.Same(build.DependsOnTargets, value);
			Assert.Equal(new[] { "Build", "Clean" }, build.DependsOnTargets.OrderBy(s => s));
		}

		[Fact]
		public void MessageImportanceDropDownSetsTheChosenValue()
		{
			EditorService service = new EditorService();
			// Selecting index 1 in the editor's ListBox is expected to yield the lower-case
			// "high", starting from "Low".
			service.OnDropDown = delegate(Control control) { ((ListBox)control).SelectedIndex = 1; };

			object value = new MessageImportanceTypeEditor().EditValue(new FakeContext(), service, "Low");

			Assert.Equal("high", value);
		}

		[Fact]
		public void TextEditorAppliesOrCancelsTypedText()
		{
			// The editor starts from the value "old".
			TextTypeEditorUI editor = new TextTypeEditorUI("old");
			int completed = 0;
			editor.EditComplete += delegate { completed++; };
			TextBox box = editor.Controls.OfType<TextBox>().Single();
			ToolStripItemCollection buttons = editor.Controls.OfType<ToolStrip>().Single().Items;

			// Typing marks the editor dirty; Cancel keeps "old" but leaves the typed text in the
			// box, so Apply afterwards takes "typed" and clears the dirty flag.
			box.Text = "typed";
			Assert.True(editor.IsDirty);
			buttons["cancelToolStripButton"].PerformClick();
			Assert.Equal("old", editor.PropertyValue);

			buttons["applyToolStripButton"].PerformClick();

			Assert.Equal("typed", editor.PropertyValue);
			Assert.False(editor.IsDirty);
			// Cancel and Apply each raise EditComplete once.
			Assert.Equal(2, completed);
		}

		/// <summary>
		/// OnComponentChanging returns true, which lets the change go ahead; every other member
		/// gives null or does nothing.
		/// </summary>
		class FakeContext : System.ComponentModel.ITypeDescriptorContext
		{
			public System.ComponentModel.IContainer Container { get { return null; } }
			public object Instance { get { return null; } }
			public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get { return null; } }
			public object GetService(Type serviceType) { return null; }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
		}
	}
}
