#region Using Directives

using System;
using System.Text;

#endregion

namespace AntEater.ComponentModel
{
	/// <summary>
	/// The text that AntEater writes for the user, such as a build log; a host reads
	/// <see cref="Text"/> whenever <see cref="Changed"/> occurs.
	/// </summary>
	[Serializable]
	public class Output
	{
		#region Events

		/// <summary>
		/// Occurs when a line is written or the output is cleared.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<EventArgs> Changed;

		#endregion

		#region Fields

		StringBuilder _text = new StringBuilder();

		#endregion

		#region Properties

		/// <summary>
		/// Gets everything written since the last <see cref="Clear"/>.
		/// </summary>
		public string Text
		{
			get { return _text.ToString(); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Writes a line.
		/// </summary>
		/// <param name="value">The line.</param>
		public void WriteLine(string value)
		{
			_text.AppendLine(value);
			OnChanged();
		}

		/// <summary>
		/// Removes everything written.
		/// </summary>
		public void Clear()
		{
			_text.Length = 0;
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
