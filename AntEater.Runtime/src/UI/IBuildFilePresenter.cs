using System;
using AntEater.ComponentModel;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// The build file designer: shows a build file's element tree and edits the selected element.
	/// </summary>
	public interface IBuildFilePresenter : IPresenter
	{
		/// <summary>
		/// Occurs when the user opens an imported build file.
		/// </summary>
		event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Gets or sets the build file shown.
		/// </summary>
		BuildFile BuildFile { get; set; }

		/// <summary>
		/// Shows the build file's current definition.
		/// </summary>
		void Refresh();
	}
}
