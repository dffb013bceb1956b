using System;
using AntEater.ComponentModel;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// The build file designer: shows the element tree of a build file and a property grid that edits the selected element.
	/// </summary>
	public class BuildFilePresenter : PresenterBase, IBuildFilePresenter
	{
		private BuildFile _buildFile;

		/// <summary>
		/// Occurs when the user opens an imported build file.
		/// </summary>
		public event EventHandler<BuildFileViewEventArgs> OpenFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFilePresenter"/> class.
		/// </summary>
		public BuildFilePresenter() : base(new BuildFileView())
		{
			View.OpenFile += ViewOpenFile;
		}

		/// <summary>
		/// Gets the view.
		/// </summary>
		public new BuildFileView View
		{
			get { return (BuildFileView)base.View; }
		}

		/// <summary>
		/// Gets or sets the build file shown; setting it shows its definition.
		/// </summary>
		public BuildFile BuildFile
		{
			get { return _buildFile; }
			set
			{
				_buildFile = value;
				Refresh();
			}
		}

		/// <summary>
		/// Shows the build file's current definition.
		/// </summary>
		public void Refresh()
		{
			View.ShowDefinition(_buildFile != null ? _buildFile.Definition : null);
		}

		private void ViewOpenFile(object sender, BuildFileViewEventArgs e)
		{
			if (OpenFile != null)
				OpenFile(this, e);
		}
	}
}
