using System;
using System.Text;
using System.Globalization;

using Microsoft.Build.Framework;

using AntEater.ComponentModel.Building;

namespace AntEater.Runtime.Services.Building
{
	/// <summary>
	/// Implementation of the IBuildingLogger interface using the .NET BCL Microsoft.Build.Engine classes.
	/// </summary>
	public class MSBuildBuildingLogger : BuildingLoggerBase, ILogger
	{
		private int indent;
		private string _parameters;

		#region ILogger Members
		/// <summary>
		/// The parameters for this logger instance.
		/// </summary>
		public string Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}
		/// <summary>
		/// Should messages be logged with the specified LoggerVerbosity?
		/// </summary>
		/// <value>The verbosity.</value>
		public LoggerVerbosity Verbosity
		{
			get { return (LoggerVerbosity)Context.Verbosity; }
			set { Context.Verbosity = (BuildingLoggerVerbosity)value; }
		}
		/// <summary>
		/// Initializes the specified eventSource.
		/// </summary>
		/// <param name="eventSource">The eventSource.</param>
		public void Initialize(IEventSource eventSource)
		{
			if (eventSource == null)
				//Guard: Raise exception if eventSource instance is null.
				throw new ArgumentNullException("eventSource");

			//Event handlers for all known events.
			eventSource.ErrorRaised += new BuildErrorEventHandler(BuildErrorRaised);
			eventSource.WarningRaised += new BuildWarningEventHandler(BuildWarningRaised);
			eventSource.MessageRaised += new BuildMessageEventHandler(BuildMessageRaised);
			eventSource.BuildStarted += new BuildStartedEventHandler(BuildBuildStarted);
			eventSource.BuildFinished += new BuildFinishedEventHandler(BuildBuildFinished);
			eventSource.ProjectStarted += new ProjectStartedEventHandler(BuildProjectStarted);
			eventSource.ProjectFinished += new ProjectFinishedEventHandler(BuildProjectFinished);
			eventSource.TargetFinished += new TargetFinishedEventHandler(BuildTargetFinished);
			eventSource.TargetStarted += new TargetStartedEventHandler(BuildTargetStarted);
			eventSource.TaskFinished += new TaskFinishedEventHandler(BuildTaskFinished);
			eventSource.TaskStarted += new TaskStartedEventHandler(BuildTaskStarted);
			eventSource.StatusEventRaised += new BuildStatusEventHandler(BuildStatusEventRaised);
			eventSource.AnyEventRaised += new AnyEventHandler(BuildAnyEventRaised);
			eventSource.CustomEventRaised += new CustomBuildEventHandler(BuildCustomEventRaised);

			Context.Output.Clear();
		}
		/// <summary>
		/// Shutdowns this instance. Does nothing at all.
		/// </summary>
		public void Shutdown()
		{
		}
		#endregion
		/// <summary>
		/// Determines whether [should log message] [the specified importance].
		/// </summary>
		/// <param name="importance">The importance.</param>
		/// <returns>
		/// 	<c>true</c> if [should log message] [the specified importance]; otherwise, <c>false</c>.
		/// </returns>
		private bool ShouldLogMessage(MessageImportance importance)
		{
			bool shouldLog = false;
			if (importance == MessageImportance.High && IsVerbosityAtLeast(BuildingLoggerVerbosity.Minimal))
				shouldLog = true;
			else if (importance == MessageImportance.Normal && IsVerbosityAtLeast(BuildingLoggerVerbosity.Normal))
				shouldLog = true;
			else if (importance == MessageImportance.Low && IsVerbosityAtLeast(BuildingLoggerVerbosity.Detailed))
				shouldLog = true;
			return shouldLog;
		}
		/// <summary>
		/// Determines whether [is verbosity at least] [the specified verbosity].
		/// </summary>
		/// <param name="verbosity">The verbosity.</param>
		/// <returns>
		/// 	<c>true</c> if [is verbosity at least] [the specified verbosity]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsVerbosityAtLeast(BuildingLoggerVerbosity verbosity)
		{
			return Context.Verbosity >= verbosity;
		}
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Microsoft.Build.Framework.BuildEventArgs"/> instance containing the event data.</param>
		private void LogEvent(BuildEventArgs eventArgs)
		{
			LogMessage(string.Format(CultureInfo.InvariantCulture, "{0}", eventArgs.Message));
		}
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Microsoft.Build.Framework.BuildStatusEventArgs"/> instance containing the event data.</param>
		private void LogEvent(BuildStatusEventArgs eventArgs)
		{
			LogMessage(string.Format(CultureInfo.InvariantCulture, "{0}", eventArgs.Message));
		}
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Microsoft.Build.Framework.BuildMessageEventArgs"/> instance containing the event data.</param>
		private void LogEvent(BuildMessageEventArgs eventArgs)
		{
			LogMessage(string.Format(CultureInfo.InvariantCulture, "{0}", eventArgs.Message));
		}
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Microsoft.Build.Framework.BuildWarningEventArgs"/> instance containing the event data.</param>
		private void LogEvent(BuildWarningEventArgs eventArgs)
		{
			LogMessage(string.Format(CultureInfo.InvariantCulture, "Warning ({0}): {1} (File {2}, Line {3}, Column {4})",
				eventArgs.Code, eventArgs.Message, eventArgs.File, eventArgs.LineNumber, eventArgs.ColumnNumber));
		}
		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Microsoft.Build.Framework.BuildErrorEventArgs"/> instance containing the event data.</param>
		private void LogEvent(BuildErrorEventArgs eventArgs)
		{
			LogMessage(string.Format(CultureInfo.InvariantCulture, "ERROR ({0}): {1} (File {2}, Line {3}, Column {4})",
				eventArgs.Code, eventArgs.Message, eventArgs.File, eventArgs.LineNumber, eventArgs.ColumnNumber));
		}
		/// <summary>
		/// Logs the message.
		/// </summary>
		/// <param name="message">The message.</param>
		private void LogMessage(string message)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = indent; i > 0; i--)
				stringBuilder.Append("\t");
			stringBuilder.Append(message);
			Context.Output.WriteLine(stringBuilder.ToString());
		}
		/// <summary>
		/// Logs the empty message.
		/// </summary>
		private void LogEmptyMessage()
		{
			Context.Output.WriteLine(string.Empty);
		}
		/// <summary>
		/// Handles the ErrorRaised event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildErrorEventArgs"/> instance containing the event data.</param>
		private void BuildErrorRaised(object sender, BuildErrorEventArgs e)
		{
			LogEvent(e);
		}
		/// <summary>
		/// Handles the WarningRaised event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildWarningEventArgs"/> instance containing the event data.</param>
		private void BuildWarningRaised(object sender, BuildWarningEventArgs e)
		{
			LogEvent(e);
		}
		/// <summary>
		/// Handles the MessageRaised event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildMessageEventArgs"/> instance containing the event data.</param>
		private void BuildMessageRaised(object sender, BuildMessageEventArgs e)
		{
			if (ShouldLogMessage(e.Importance))
				LogEvent(e);
		}
		/// <summary>
		/// Handles the BuildStarted event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildStartedEventArgs"/> instance containing the event data.</param>
		private void BuildBuildStarted(object sender, BuildStartedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Quiet))
			{
				LogEvent(e);
				LogEmptyMessage();
			}
		}
		/// <summary>
		/// Handles the BuildFinished event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildFinishedEventArgs"/> instance containing the event data.</param>
		private void BuildBuildFinished(object sender, BuildFinishedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Quiet))
			{
				LogEmptyMessage();
				LogEvent(e);
			}
		}
		/// <summary>
		/// Handles the ProjectStarted event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.ProjectStartedEventArgs"/> instance containing the event data.</param>
		private void BuildProjectStarted(object sender, ProjectStartedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Minimal))
			{
				LogEvent(e);
				indent++;
			}
		}
		/// <summary>
		/// Handles the ProjectFinished event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.ProjectFinishedEventArgs"/> instance containing the event data.</param>
		private void BuildProjectFinished(object sender, ProjectFinishedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Minimal))
			{
				indent--;
				LogEvent(e);
			}
		}
		/// <summary>
		/// Handles the TargetStarted event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.TargetStartedEventArgs"/> instance containing the event data.</param>
		private void BuildTargetStarted(object sender, TargetStartedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Normal))
			{
				LogEvent(e);
				indent++;
			}
		}
		/// <summary>
		/// Handles the TargetFinished event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.TargetFinishedEventArgs"/> instance containing the event data.</param>
		private void BuildTargetFinished(object sender, TargetFinishedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Normal))
			{
				indent--;
				LogEvent(e);
			}
		}
		/// <summary>
		/// Handles the TaskStarted event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.TaskStartedEventArgs"/> instance containing the event data.</param>
		private void BuildTaskStarted(object sender, TaskStartedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Detailed))
			{
				LogEvent(e);
				indent++;
			}
		}
		/// <summary>
		/// Handles the TaskFinished event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.TaskFinishedEventArgs"/> instance containing the event data.</param>
		private void BuildTaskFinished(object sender, TaskFinishedEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Detailed))
			{
				indent--;
				LogEvent(e);
			}
		}
		/// <summary>
		/// Handles the StatusEventRaised event, for the status events that have no handler of their own.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildStatusEventArgs"/> instance containing the event data.</param>
		private void BuildStatusEventRaised(object sender, BuildStatusEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Diagnostic) && !(e is BuildStartedEventArgs || e is BuildFinishedEventArgs
				|| e is ProjectStartedEventArgs || e is ProjectFinishedEventArgs || e is TargetStartedEventArgs
				|| e is TargetFinishedEventArgs || e is TaskStartedEventArgs || e is TaskFinishedEventArgs))
				LogEvent(e);
		}
		/// <summary>
		/// Handles the CustomEventRaised event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.CustomBuildEventArgs"/> instance containing the event data.</param>
		private void BuildCustomEventRaised(object sender, CustomBuildEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Diagnostic))
				LogEvent(e);
		}
		/// <summary>
		/// Handles the AnyEventRaised event, for the events that have no handler of their own.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Microsoft.Build.Framework.BuildEventArgs"/> instance containing the event data.</param>
		private void BuildAnyEventRaised(object sender, BuildEventArgs e)
		{
			if (IsVerbosityAtLeast(BuildingLoggerVerbosity.Diagnostic) && !(e is BuildStatusEventArgs || e is BuildMessageEventArgs
				|| e is BuildWarningEventArgs || e is BuildErrorEventArgs || e is CustomBuildEventArgs))
				LogEvent(e);
		}
	}
}
