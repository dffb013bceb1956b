using System;
using System.Collections.Generic;
using System.IO;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;
using AntEater.Runtime.Services.Building;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// The target execution window: lists the build files of the runtime's project and their targets, and runs them.
	/// </summary>
	public class TargetExecutionPresenter : PresenterBase, ITargetExecutionPresenter
	{
		/// <summary>
		/// Occurs when the selected build file or target changes.
		/// </summary>
		public event EventHandler<EventArgs> SelectionChanged;

		/// <summary>
		/// Occurs when the user opens a build file.
		/// </summary>
		public event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="TargetExecutionPresenter"/> class.
		/// </summary>
		public TargetExecutionPresenter() : base(new TargetExecutionView())
		{
			View.SelectionChanged += ViewSelectionChanged;
			View.OpenFile += ViewOpenFile;
		}

		#region Properties

		/// <summary>
		/// Gets the view.
		/// </summary>
		public new TargetExecutionView View
		{
			get { return (TargetExecutionView)base.View; }
		}

		/// <summary>
		/// Gets the build file that is selected, or whose target is selected.
		/// </summary>
		public BuildFile SelectedBuildFile
		{
			get { return View.SelectedBuildFile; }
		}

		private IAntEaterRuntime Runtime
		{
			get { return Context.Runtime; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lists the project's build files, and keeps the list up to date with the project.
		/// </summary>
		/// <param name="context">The context.</param>
		public override void Initialize(PresenterContext context)
		{
			base.Initialize(context);
			Runtime.Solution.Project.Changed += ProjectChanged;
			Refresh();
		}

		/// <summary>
		/// Lists the project's build files and targets again.
		/// </summary>
		public void Refresh()
		{
			View.ShowBuildFiles(Runtime.Solution.Project.BuildFiles, Runtime.Options.ShowImportedTargets);
		}

		/// <summary>
		/// Builds the selected target, or the default targets of the selected build file, with the
		/// project's external build properties; the log goes to the runtime's output.
		/// </summary>
		/// <returns>Whether the build succeeded; <c>false</c> when nothing is selected.</returns>
		public bool ExecuteBuildFile()
		{
			BuildFile buildFile = SelectedBuildFile;
			if (buildFile == null)
				return false;

			IBuildingService buildingService = (IBuildingService)Runtime.RuntimeServices.GetService(typeof(IBuildingService));
			foreach (ExternalBuildProperty property in Runtime.Solution.Project.ExternalBuildProperties)
				buildingService.ExternalBuildProperties.Add(new ExternalBuildProperty(property.Name, property.Value));

			TargetBuildElement target = View.SelectedTarget;
			try
			{
				using (Stream stream = File.OpenRead(buildFile.BuildFilePath))
				{
					if (target != null)
						return buildingService.Build(stream, buildFile.BuildFilePath, target.Name);
					return buildingService.Build(stream, buildFile.BuildFilePath);
				}
			}
			finally
			{
				buildingService.Shutdown();
			}
		}

		/// <summary>
		/// Lets the user pick one of the solution's build files that the project lacks, and adds it.
		/// </summary>
		public void AddBuildFile()
		{
			List<BuildFile> candidates = new List<BuildFile>();
			foreach (BuildFile buildFile in Runtime.Solution.BuildFiles)
			{
				if (!Runtime.Solution.Project.BuildFiles.Contains(buildFile.BuildFilePath))
					candidates.Add(buildFile);
			}

			BuildFile chosen = View.ChooseBuildFile(candidates);
			if (chosen != null)
				Runtime.Solution.Project.BuildFiles.Add(chosen);
		}

		/// <summary>
		/// Removes the selected build file from the project.
		/// </summary>
		public void RemoveBuildFile()
		{
			if (SelectedBuildFile != null)
				Runtime.Solution.Project.BuildFiles.Remove(SelectedBuildFile);
		}

		/// <summary>
		/// Shows the options presenter's view on the project's external build properties.
		/// </summary>
		public void EditExternalBuildProperties()
		{
			IOptionsPresenter optionsPresenter = (IOptionsPresenter)Runtime.Presenters.GetService(typeof(IOptionsPresenter));
			View.ShowDialog(optionsPresenter.View.Surface, "External Build Properties");
		}

		#endregion

		#region Event handlers

		private void ProjectChanged(object sender, EventArgs e)
		{
			Refresh();
		}

		private void ViewSelectionChanged(object sender, EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		private void ViewOpenFile(object sender, BuildFileViewEventArgs e)
		{
			if (OpenFile != null)
				OpenFile(this, e);
		}

		#endregion
	}
}
