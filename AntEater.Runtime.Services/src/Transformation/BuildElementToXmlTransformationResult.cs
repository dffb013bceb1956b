namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;

	/// <summary>
	/// Represents the result of a <see cref="BuildElementToXmlTransformationResult"/> process.
	/// </summary>
	public class BuildElementToXmlTransformationResult
	{
		#region Fields

		private Stream _buildFile;
		private ReadOnlyCollection<TransformationError> _errors;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildElementToXmlTransformationResult"/> class.
		/// </summary>
		/// <param name="buildFile">The build file.</param>
		/// <param name="errors">The errors.</param>
		internal BuildElementToXmlTransformationResult(Stream buildFile, List<TransformationError> errors)
		{
			_buildFile = buildFile;
			_errors = new ReadOnlyCollection<TransformationError>(errors);
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the build file.
		/// </summary>
		/// <value>The build file.</value>
		public Stream BuildFile
		{
			get
			{
				return _buildFile;
			}
		}

		/// <summary>
		/// Gets the errors of the transformation.
		/// </summary>
		/// <value>The errors.</value>
		public ReadOnlyCollection<TransformationError> Errors
		{
			get
			{
				return _errors;
			}
		}
		#endregion Properties
	}
}
