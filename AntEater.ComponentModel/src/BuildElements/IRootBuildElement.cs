namespace AntEater.ComponentModel.BuildElements
{
	/// <summary>
	/// The top of the element tree of one build file.
	/// </summary>
	public interface IRootBuildElement : IContainerBuildElement
	{
		/// <summary>
		/// Gets or sets the path of the build file the tree was read from.
		/// </summary>
		string BuildFilePath { get; set; }
	}
}
