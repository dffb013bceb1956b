namespace AntEater.Runtime.Services.Transformation
{
	/// <summary>
	/// Provides access to information required by transformers.
	/// </summary>
	public class TransformerContext
	{
		private object _service;
		/// <summary>
		/// The service doing the transformation procedure. 
		/// </summary>
		public object Service
		{
			get { return _service; }
			set { _service = value; }
		}
		private string _buildFilePath;
		/// <summary>
		/// The path of the build file being transformed.
		/// </summary>
		public string BuildFilePath
		{
			get { return _buildFilePath; }
			set { _buildFilePath = value; }
		}
		/// <summary>
		/// Initializes a new instance of the TransformerContext class.
		/// </summary>
		/// <param name="service">The actual transformation service.</param>
		public TransformerContext(object service, string buildFilePath)
		{
			_service = service;
			_buildFilePath = buildFilePath;
		}
	}
}
