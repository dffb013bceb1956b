namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// The kind of value a build element property holds.
	/// </summary>
	public enum BuildElementPropertyType
	{
		/// <summary>Plain text.</summary>
		String,
		/// <summary>An MSBuild condition.</summary>
		Condition,
		/// <summary>Target names separated by semicolons.</summary>
		ListOfTargets
	}
}
