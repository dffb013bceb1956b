using System;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Asks the host to open a build file in a view.
	/// </summary>
	public class BuildFileViewEventArgs : EventArgs
	{
		private string _buildFilePath;
		private BuildFileViewType _view;

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFileViewEventArgs"/> class.
		/// </summary>
		/// <param name="buildFilePath">The path of the build file.</param>
		/// <param name="view">The view to open it in.</param>
		public BuildFileViewEventArgs(string buildFilePath, BuildFileViewType view)
		{
			_buildFilePath = buildFilePath;
			_view = view;
		}

		/// <summary>
		/// Gets the path of the build file.
		/// </summary>
		public string BuildFilePath
		{
			get { return _buildFilePath; }
		}

		/// <summary>
		/// Gets the view to open it in.
		/// </summary>
		public BuildFileViewType View
		{
			get { return _view; }
		}
	}
}
