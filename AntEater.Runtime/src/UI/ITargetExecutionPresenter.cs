using System;
using AntEater.ComponentModel;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// The target execution window: lists the project's build files and their targets and runs them.
	/// </summary>
	public interface ITargetExecutionPresenter : IPresenter
	{
		/// <summary>
		/// Occurs when the selected build file or target changes.
		/// </summary>
		event EventHandler<EventArgs> SelectionChanged;

		/// <summary>
		/// Occurs when the user opens a build file.
		/// </summary>
		event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Gets the build file that is selected, or whose target is selected; <c>null</c> when none is.
		/// </summary>
		BuildFile SelectedBuildFile { get; }

		/// <summary>
		/// Lists the project's build files and targets again.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Builds the selected target, or the default targets of the selected build file.
		/// </summary>
		/// <returns>Whether the build succeeded.</returns>
		bool ExecuteBuildFile();

		/// <summary>
		/// Lets the user pick one of the solution's build files that the project lacks, and adds it.
		/// </summary>
		void AddBuildFile();

		/// <summary>
		/// Removes the selected build file from the project.
		/// </summary>
		void RemoveBuildFile();

		/// <summary>
		/// Lets the user edit the project's external build properties.
		/// </summary>
		void EditExternalBuildProperties();
	}
}
