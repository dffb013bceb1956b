/*
 * Holds the output target and verbosity for a building logger; the output is fixed at
 * construction, while verbosity defaults to Normal and can be changed afterwards.
 */
using AntEater.ComponentModel;
using AntEater.ComponentModel.Building;

namespace AntEater.Runtime.Services.Building {
	public class BuildingLoggerContext {
		private Output _output;
		private BuildingLoggerVerbosity _verbosity;

		public BuildingLoggerContext(Output output)
			: this(output, BuildingLoggerVerbosity.Normal) {}

		public BuildingLoggerContext(Output output, BuildingLoggerVerbosity verbosity) {
			_output = output;
			_verbosity = verbosity;
		}

		public Output Output { get { return _output; } }

		public BuildingLoggerVerbosity Verbosity { get { return _verbosity; } set { _verbosity = value; } }
	}
}
