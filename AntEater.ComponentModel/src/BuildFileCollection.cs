#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// Build files, found by their path, that tell each change through <see cref="Changed"/>.
	/// </summary>
	[Serializable]
	public class BuildFileCollection : Collection<BuildFile>
	{
		#region Events

		/// <summary>
		/// Occurs when a build file is added, replaced or removed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<EventArgs> Changed;

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the build file with the given path, or <c>null</c>.
		/// </summary>
		/// <param name="buildFilePath">The path of the build file.</param>
		public BuildFile this[string buildFilePath]
		{
			get
			{
				foreach (BuildFile buildFile in this)
				{
					if (String.Equals(buildFile.BuildFilePath, buildFilePath, StringComparison.OrdinalIgnoreCase))
						return buildFile;
				}
				return null;
			}
		}

		/// <summary>
		/// Tells whether a build file with the given path is held.
		/// </summary>
		/// <param name="buildFilePath">The path of the build file.</param>
		public bool Contains(string buildFilePath)
		{
			return this[buildFilePath] != null;
		}

		/// <summary>
		/// Adds build files.
		/// </summary>
		/// <param name="buildFiles">The build files to add.</param>
		public void AddRange(IEnumerable<BuildFile> buildFiles)
		{
			foreach (BuildFile buildFile in buildFiles)
				Add(buildFile);
		}

		#endregion

		#region Collection Overrides

		/// <summary>
		/// Inserts a build file and raises <see cref="Changed"/>.
		/// </summary>
		protected override void InsertItem(int index, BuildFile item)
		{
			base.InsertItem(index, item);
			OnChanged();
		}

		/// <summary>
		/// Replaces a build file and raises <see cref="Changed"/>.
		/// </summary>
		protected override void SetItem(int index, BuildFile item)
		{
			base.SetItem(index, item);
			OnChanged();
		}

		/// <summary>
		/// Removes a build file and raises <see cref="Changed"/>.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			OnChanged();
		}

		/// <summary>
		/// Removes every build file and raises <see cref="Changed"/>.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			OnChanged();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Raises the <see cref="Changed"/> event.
		/// </summary>
		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		#endregion
	}
}
