/*
 * Tests that the runtime singleton starts with a solution, configuration, services and presenters,
 * and that the options presenter's view edits the project's external build properties. The second
 * test hosts that view in a shown form, fills its text boxes and clicks its buttons by control
 * name, then checks both the project's list and the view's list view. The "Runtime" collection
 * keeps these tests from running in parallel with others in that collection.
 */
using System.Linq;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.Runtime;
using AntEater.Runtime.Services.Building;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.Services.Validation;
using AntEater.Runtime.UI;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// The runtime's start and the options presenter, as the integration uses them.
	/// </summary>
	[Collection("Runtime")]
	public class RuntimeTests
	{
		[Fact]
		public void InstanceStartsFromItsConfigurationAndResolvesEveryInterface()
		{
			AntEaterRuntime runtime = AntEaterRuntime.Instance;

			Assert.Same(runtime, AntEaterRuntime.Instance);
			Assert.NotNull(runtime.Solution);
			Assert.NotNull(runtime.Configuration.AntEater);
			Assert.IsType<XmlToBuildElementTransformationService>(runtime.RuntimeServices.GetService(typeof(IXmlToBuildElementTransformationService)));
			Assert.IsType<BuildElementToXmlTransformationService>(runtime.RuntimeServices.GetService(typeof(IBuildElementToXmlTransformationService)));
			Assert.IsType<MSBuildBuildingService>(runtime.RuntimeServices.GetService(typeof(IBuildingService)));
			// Each request for the building service yields a new instance, while the validation
			// service on the next line is returned as one shared instance.
			Assert.NotSame(runtime.RuntimeServices.GetService(typeof(IBuildingService)), runtime.RuntimeServices.GetService(typeof(IBuildingService)));
			Assert.Same(runtime.RuntimeServices.GetService(typeof(IValidationService)), runtime.RuntimeServices.GetService(typeof(IValidationService)));
			Assert.IsType<OptionsPresenter>(runtime.Presenters.GetService(typeof(IOptionsPresenter)));
		}

		[Fact]
		public void OptionsViewAddsChangesAndRemovesExternalBuildProperties()
		{
			Project project = AntEaterRuntime.Instance.Solution.Project;
			// The singleton's project outlives each test, so it is emptied first; the handler is
			// attached after this so the clear is not counted.
			project.ExternalBuildProperties.Clear();
			int changes = 0;
			project.Changed += delegate { changes++; };
			IOptionsPresenter presenter = (IOptionsPresenter)AntEaterRuntime.Instance.Presenters.GetService(typeof(IOptionsPresenter));
			Control view = presenter.View.Surface;
			Form form = new Form();
			form.Controls.Add(view);
			// Showing the form creates the controls, and PerformClick does nothing on a button
			// that cannot be selected.
			form.Show();
			ListView list = (ListView)view.Controls.Find("propertiesListView", true).Single();

			Set(view, "nameTextBox", "Configuration");
			Set(view, "valueTextBox", "Debug");
			Click(view, "addButton");
			// The change button acts on the selected row, so the added item is selected before the
			// new value is entered.
			list.Items[0].Selected = true;
			Set(view, "valueTextBox", "Release");
			Click(view, "changeButton");

			Assert.Same(project.ExternalBuildProperties, presenter.ExternalBuildProperties);
			Assert.Equal("Configuration = Release", project.ExternalBuildProperties.Single().ToString());
			Assert.Equal("Release", list.Items[0].SubItems[1].Text);

			list.Items[0].Selected = true;
			Click(view, "removeButton");

			Assert.Empty(project.ExternalBuildProperties);
			Assert.Empty(list.Items);
			// One Changed event is expected for each of the add, change and remove steps: 3 in
			// all.
			Assert.Equal(3, changes);
			form.Close();
		}

		/// <summary>
		/// Controls are searched by name at any depth, and Single throws unless exactly one
		/// matches.
		/// </summary>
		static void Set(Control view, string name, string text)
		{
			view.Controls.Find(name, true).Single().Text = text;
		}

		static void Click(Control view, string name)
		{
			((Button)view.Controls.Find(name, true).Single()).PerformClick();
		}
	}
}
