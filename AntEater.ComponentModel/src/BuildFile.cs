#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// A build file: its path, its parsed definition and the messages of the last transformation.
	/// </summary>
	[Serializable]
	public class BuildFile
	{
		#region Fields

		string _buildFilePath;
		BuildFileDefinition _definition;
		List<Message> _messages;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFile"/> class.
		/// </summary>
		/// <param name="buildFilePath">The path of the build file.</param>
		public BuildFile(string buildFilePath)
		{
			_buildFilePath = buildFilePath;
			_messages = new List<Message>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the path of the build file.
		/// </summary>
		public string BuildFilePath
		{
			get { return _buildFilePath; }
		}

		/// <summary>
		/// Gets or sets the parsed definition; <c>null</c> until the file has been read.
		/// </summary>
		public BuildFileDefinition Definition
		{
			get { return _definition; }
			set { _definition = value; }
		}

		/// <summary>
		/// Gets the messages of the last transformation.
		/// </summary>
		public List<Message> Messages
		{
			get { return _messages; }
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Gets the file name of the build file.
		/// </summary>
		public override string ToString()
		{
			return System.IO.Path.GetFileName(_buildFilePath);
		}

		#endregion
	}
}
