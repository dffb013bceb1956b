using AntEater.ComponentModel;

namespace AntEater.Runtime.Services
{
	public class RuntimeServiceContext
	{
		private Options _options;
		/// <summary>
		/// Gets the options.
		/// </summary>
		/// <value>The options.</value>
		public Options Options
		{
			get { return _options; }
		}
		private Output _output;
		/// <summary>
		/// Gets the output.
		/// </summary>
		/// <value>The output.</value>
		public Output Output
		{
			get { return _output; }
		}
		/// <summary>
		/// Initializes a new instance of the RuntimeServiceContext class.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="output">The output.</param>
		public RuntimeServiceContext(Options options, Output output)
		{
			_options = options;
			_output = output;
		}
	}
}
