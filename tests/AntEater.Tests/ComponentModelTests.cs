/*
 * Checks the build file model without any UI or files on disk. A solution and its project are
 * opened, edited and closed while their change events are counted. CreateDefinition assembles a
 * definition in memory with a local Build target and an imported Clean target. The other tests
 * check that edits anywhere in that tree reach the definition, that imported elements are told
 * apart, that cloning copies deeply, that an element limits which children it accepts, and how
 * elements name themselves. EditorTests reuses CreateDefinition.
 */
using System;
using System.Linq;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using Xunit;

namespace AntEater.Tests
{
	/// <summary>
	/// The model that the designer and the target execution window edit.
	/// </summary>
	public class ComponentModelTests
	{
		/// <summary>
		/// A definition whose project holds a local target and an import of a file with one target.
		/// </summary>
		internal static BuildFileDefinition CreateDefinition()
		{
			// The path is only a name here: nothing is read, and the imported file's path is set
			// by hand below.
			BuildFileDefinition definition = new BuildFileDefinition("/work/main.build");
			// Elements are made through the definition's factory and then cast to the requested
			// type; the project goes under RootBuildElement, which is where Targets is expected to
			// find Build.
			ProjectBuildElement project = (ProjectBuildElement)definition.CreateNewBuildElement(typeof(ProjectBuildElement));
			definition.RootBuildElement.ChildElements.Add(project);
			TargetBuildElement build = (TargetBuildElement)definition.CreateNewBuildElement(typeof(TargetBuildElement));
			build.Name = "Build";
			project.ChildElements.Add(build);

			// The import carries its own root element with its own BuildFilePath, and Clean is
			// placed under that root, so Clean is the target the tests expect to be imported while
			// Targets still lists it beside Build.
			ImportBuildElement import = (ImportBuildElement)definition.CreateNewBuildElement(typeof(ImportBuildElement));
			import.Project = "common.targets";
			import.ImportedRootBuildElement.BuildFilePath = "/work/common.targets";
			ProjectBuildElement importedProject = (ProjectBuildElement)definition.CreateNewBuildElement(typeof(ProjectBuildElement));
			TargetBuildElement clean = (TargetBuildElement)definition.CreateNewBuildElement(typeof(TargetBuildElement));
			clean.Name = "Clean";
			importedProject.ChildElements.Add(clean);
			import.ImportedRootBuildElement.ChildElements.Add(importedProject);
			// The import joins the local project after Build, so one definition holds both a local
			// and an imported target.
			project.ChildElements.Add(import);
			return definition;
		}

		[Fact]
		public void SolutionAndProjectOpenCloseAndRaiseChanged()
		{
			// The handler is attached before Open, and the four edits after Open are expected to
			// give exactly four Changed events in total.
			Solution solution = new Solution();
			int changes = 0;
			solution.Changed += delegate { changes++; };

			solution.Open();
			solution.BuildFiles.Add(new BuildFile("/work/a.build"));
			solution.Project.BuildFiles.Add(new BuildFile("/work/b.build"));
			solution.Project.ExternalBuildProperties.Add(new ExternalBuildProperty("Configuration", "Debug"));
			// Changing Value on a property already in the collection also counts as a change, so
			// edits inside an item reach the solution's Changed event.
			solution.Project.ExternalBuildProperties[0].Value = "Release";

			Assert.True(solution.IsOpen && solution.Project.IsOpen);
			Assert.Equal(4, changes);
			Assert.True(solution.BuildFiles.Contains("/work/a.build"));
			// BuildFiles can be indexed by path as well as by position (IntegrationTests uses
			// [0]).
			Assert.Equal("/work/b.build", solution.Project.BuildFiles["/work/b.build"].BuildFilePath);

			// Closing is expected to close the project too and to empty all three collections.
			solution.Close();

			Assert.False(solution.IsOpen || solution.Project.IsOpen);
			Assert.Empty(solution.BuildFiles);
			Assert.Empty(solution.Project.BuildFiles);
			Assert.Empty(solution.Project.ExternalBuildProperties);
		}

		[Fact]
		public void PropertyChangeAnywhereInTheTreeRaisesDefinitionChanged()
		{
			BuildFileDefinition definition = CreateDefinition();
			int changes = 0;
			definition.Changed += delegate { changes++; };

			// Clean sits under the import's root, yet a property set there still counts, and
			// adding to a collection property of Build counts as well: two edits, two events.
			definition.Targets.Single(t => t.Name == "Clean").Inputs = "a.cs";
			definition.Targets.Single(t => t.Name == "Build").DependsOnTargets.Add("Clean");

			Assert.Equal(2, changes);
		}

		[Fact]
		public void ImportedElementsAreToldApartAndTargetsIncludeThem()
		{
			BuildFileDefinition definition = CreateDefinition();

			TargetBuildElement build = definition.Targets.Single(t => t.Name == "Build");
			TargetBuildElement clean = definition.Targets.Single(t => t.Name == "Clean");

			Assert.False(build.IsImported);
			Assert.True(clean.IsImported);
			// A local element's Root is the definition's own root; an imported one reports the
			// import's root and so its file path.
			Assert.Same(definition.RootBuildElement, build.Root);
			Assert.Equal("/work/common.targets", clean.Root.BuildFilePath);
			// A target created with the definition but never placed in the tree is also reported
			// as imported, so IsImported is not simply a test for being under an import.
			Assert.True(new TargetBuildElement(definition).IsImported);
		}

		[Fact]
		public void CloneCopiesValuesAndChildrenDeeply()
		{
			BuildFileDefinition definition = CreateDefinition();
			TargetBuildElement target = definition.Targets.Single(t => t.Name == "Build");
			target.DependsOnTargets.Add("Clean");
			TaskBuildElement task = (TaskBuildElement)definition.CreateNewBuildElement(typeof(TaskBuildElement));
			task.ElementName = "Exec";
			task.Parameters.Add(new TaskParameter("Command", "make"));
			target.ChildElements.Add(task);

			// After cloning, the clone's collections and its nested task's parameters are edited;
			// the original's DependsOnTargets and "make" value must stay unchanged.
			TargetBuildElement clone = (TargetBuildElement)target.Clone();
			clone.DependsOnTargets.Add("Other");
			((TaskBuildElement)clone.ChildElements[0]).Parameters[0].Value = "ls";

			Assert.Equal("Build", clone.Name);
			Assert.Equal(new[] { "Clean" }, target.DependsOnTargets.ToArray());
			Assert.Equal("make", task.Parameters[0].Value);
			// The cloned child is a new object whose Parent is the clone, not the original target.
			Assert.Same(clone, clone.ChildElements[0].Parent);
			Assert.NotSame(task, clone.ChildElements[0]);
		}

		[Fact]
		public void CanInsertFollowsChildTypesAndMaxCount()
		{
			BuildFileDefinition definition = new BuildFileDefinition("/work/a.build");
			// Choose accepts When and comments, rejects Target, and accepts Otherwise only while
			// it has none.
			ChooseBuildElement choose = (ChooseBuildElement)definition.CreateNewBuildElement(typeof(ChooseBuildElement));

			Assert.True(choose.CanInsert(typeof(WhenBuildElement)));
			Assert.True(choose.CanInsert(typeof(CommentBuildElement)));
			Assert.False(choose.CanInsert(typeof(TargetBuildElement)));
			Assert.True(choose.CanInsert(typeof(OtherwiseBuildElement)));

			// Otherwise is added before When, so the limit being checked is the count of Otherwise
			// children, not their position.
			choose.ChildElements.Add(definition.CreateNewBuildElement(typeof(OtherwiseBuildElement)));
			choose.ChildElements.Add(definition.CreateNewBuildElement(typeof(WhenBuildElement)));

			Assert.False(choose.CanInsert(typeof(OtherwiseBuildElement)));
			Assert.True(choose.CanInsert(typeof(WhenBuildElement)));
		}

		[Fact]
		public void ToStringNamesTheElement()
		{
			BuildFileDefinition definition = new BuildFileDefinition("/work/a.build");
			UsingTaskBuildElement usingTask = new UsingTaskBuildElement(definition);
			usingTask.TaskName = "Zip";
			PropertyBuildElement property = new PropertyBuildElement(definition);
			property.ElementName = "OutputPath";

			// With no name set, ToString gives the element type alone; otherwise the name follows
			// in parentheses, taken from TaskName for UsingTask and from ElementName for a
			// property.
			Assert.Equal("Target", new TargetBuildElement(definition).ToString());
			Assert.Equal("UsingTask (Zip)", usingTask.ToString());
			Assert.Equal("Property (OutputPath)", property.ToString());
		}

		[Fact]
		public void BuildFileExtensionsRecogniseBuildFiles()
		{
			// The default Options are used; matching ignores the case of the extension and accepts
			// a bare file name without a folder.
			Options options = new Options();

			Assert.True(options.BuildFileExtensions.IsBuildFile("/work/App.CSPROJ"));
			Assert.True(options.BuildFileExtensions.IsBuildFile("common.targets"));
			Assert.False(options.BuildFileExtensions.IsBuildFile("readme.txt"));
		}
	}
}
