namespace AntEater.Runtime.UI
{
	/// <summary>
	/// A presenter: the logic behind a view that a host shows.
	/// </summary>
	public interface IPresenter
	{
		/// <summary>
		/// Gets the view, whose <see cref="ViewBase.Surface"/> the host embeds.
		/// </summary>
		ViewBase View { get; }

		/// <summary>
		/// Binds the presenter and its view to the runtime.
		/// </summary>
		/// <param name="context">The context.</param>
		void Initialize(PresenterContext context);
	}
}
