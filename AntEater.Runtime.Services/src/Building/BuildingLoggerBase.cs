using AntEater.ComponentModel.Building;

namespace AntEater.Runtime.Services.Building
{
	/// <summary>
	/// Abstract base class for IBuildingLogger implementations.
	/// </summary>
	public abstract class BuildingLoggerBase : IBuildingLogger
	{
		private BuildingLoggerContext _context;
		/// <summary>
		/// The underlying context containing the verbosity of the logger and the textwriter controlling the output of the logger.
		/// </summary>
		protected BuildingLoggerContext Context
		{
			get { return _context; }
		}

		public virtual void Initialize(BuildingLoggerContext context)
		{
			_context = context;
		}
	}
}
