namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Where a pasted build element goes, relative to the element it is pasted on.
	/// </summary>
	public enum PasteAction
	{
		/// <summary>Before the element, in the same container.</summary>
		Before,
		/// <summary>After the element, in the same container.</summary>
		After,
		/// <summary>Into the element, as its last child.</summary>
		Into
	}
}
