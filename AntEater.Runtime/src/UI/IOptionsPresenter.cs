using AntEater.ComponentModel;

namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Edits the external build properties of the runtime's project.
	/// </summary>
	public interface IOptionsPresenter : IPresenter
	{
		/// <summary>
		/// Gets the external build properties edited.
		/// </summary>
		ExternalBuildPropertyCollection ExternalBuildProperties { get; }
	}
}
