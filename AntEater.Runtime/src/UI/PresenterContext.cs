namespace AntEater.Runtime.UI
{
	/// <summary>
	/// Gives a presenter the runtime it works in.
	/// </summary>
	public class PresenterContext
	{
		private IAntEaterRuntime _runtime;

		/// <summary>
		/// Initializes a new instance of the <see cref="PresenterContext"/> class.
		/// </summary>
		/// <param name="runtime">The runtime.</param>
		public PresenterContext(IAntEaterRuntime runtime)
		{
			_runtime = runtime;
		}

		/// <summary>
		/// Gets the runtime.
		/// </summary>
		public IAntEaterRuntime Runtime
		{
			get { return _runtime; }
		}
	}
}
