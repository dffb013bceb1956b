namespace AntEater.Runtime.Services.Transformation
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using AntEater.ComponentModel;

	/// <summary>
	/// Represents the result of a <see cref="XmlToBuildElementTransformationResult"/> process.
	/// </summary>
	public class XmlToBuildElementTransformationResult
	{
		#region Fields

		private BuildFileDefinition _buildFileDefinition;
		private ReadOnlyCollection<TransformationError> _errors;

		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlToBuildElementTransformationResult"/> class.
		/// </summary>
		/// <param name="buildFileDefinition">The build file definition.</param>
		/// <param name="errors">The errors.</param>
		internal XmlToBuildElementTransformationResult(BuildFileDefinition buildFileDefinition, List<TransformationError> errors)
		{
			_buildFileDefinition = buildFileDefinition;
			_errors = new ReadOnlyCollection<TransformationError>(errors);
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the build file definition.
		/// </summary>
		/// <value>The build file definition.</value>
		public BuildFileDefinition BuildFileDefinition
		{
			get
			{
				return _buildFileDefinition;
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
