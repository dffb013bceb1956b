namespace AntEater.Runtime.UI
{
	/// <summary>
	/// The ways a build file can be opened.
	/// </summary>
	public enum BuildFileViewType
	{
		/// <summary>In the XML browser.</summary>
		Browser,
		/// <summary>In the build file designer.</summary>
		Designer,
		/// <summary>As source text.</summary>
		Source
	}
}
