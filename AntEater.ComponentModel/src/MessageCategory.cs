namespace AntEater.ComponentModel
{
	/// <summary>
	/// The part of AntEater a <see cref="Message"/> comes from.
	/// </summary>
	public enum MessageCategory
	{
		/// <summary>No particular part.</summary>
		Miscellaneous,
		/// <summary>Reading or writing a build file.</summary>
		Transformation
	}
}
