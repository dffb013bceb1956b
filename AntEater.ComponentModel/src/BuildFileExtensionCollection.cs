#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// The file name extensions, such as ".targets", that mark a file as a build file.
	/// </summary>
	[Serializable]
	public class BuildFileExtensionCollection : Collection<string>
	{
		#region Public Methods

		/// <summary>
		/// Adds extensions.
		/// </summary>
		/// <param name="extensions">The extensions to add.</param>
		public void AddRange(IEnumerable<string> extensions)
		{
			foreach (string extension in extensions)
				Add(extension);
		}

		/// <summary>
		/// Tells whether a file is a build file by its extension, ignoring case.
		/// </summary>
		/// <param name="fileName">The file name or path.</param>
		public bool IsBuildFile(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			foreach (string buildFileExtension in this)
			{
				if (String.Equals(extension, buildFileExtension, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		#endregion
	}
}
