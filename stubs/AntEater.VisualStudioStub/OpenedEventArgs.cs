/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic.
 */
using System;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// A document that the stand-in was asked to open.
	/// </summary>
	public class OpenedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OpenedEventArgs"/> class.
		/// </summary>
		public OpenedEventArgs(string document, Guid editor, Guid logicalView)
		{
			Document = document;
			Editor = editor;
			LogicalView = logicalView;
		}

		/// <summary>
		/// Gets the path of the document.
		/// </summary>
		public string Document { get; private set; }

		/// <summary>
		/// Gets the editor factory asked for.
		/// </summary>
		public Guid Editor { get; private set; }

		/// <summary>
		/// Gets the logical view asked for.
		/// </summary>
		public Guid LogicalView { get; private set; }

		/// <summary>
		/// Tells which document is opened and how.
		/// </summary>
		public override string ToString()
		{
			return "Open " + Document + " with editor " + Editor.ToString("B") + " in view " + LogicalView.ToString("B");
		}
	}
}
