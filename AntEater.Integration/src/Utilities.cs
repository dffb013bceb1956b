using System;
using System.ComponentModel.Design;

using AntEater.Runtime;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.Integration
{
	/// <summary>
	/// Helpers for commands and error reports.
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// Shows an exception in a message box.
		/// </summary>
		public static void ShowException(IServiceProvider serviceProvider, Exception exception)
		{
			ShowException(serviceProvider, exception, false);
		}

		/// <summary>
		/// Shows an exception in a message box, or when quiet, or when there is no shell to show it,
		/// writes it to AntEater's output.
		/// </summary>
		/// <param name="serviceProvider">The services of Visual Studio.</param>
		/// <param name="exception">The exception.</param>
		/// <param name="quiet">Whether the user's work goes on undisturbed, as while typing.</param>
		public static void ShowException(IServiceProvider serviceProvider, Exception exception, bool quiet)
		{
			IVsUIShell shell = serviceProvider != null ? serviceProvider.GetService(typeof(SVsUIShell)) as IVsUIShell : null;
			if (quiet || shell == null)
			{
				AntEaterRuntime.Instance.Output.WriteLine(Strings.ApplicationName + ": " + exception.Message);
				return;
			}

			Guid empty = Guid.Empty;
			int result;
			shell.ShowMessageBox(0, ref empty, Strings.ApplicationName, exception.Message, string.Empty, 0,
				OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_CRITICAL, 0, out result);
		}

		/// <summary>
		/// Creates the id of one of AntEater's commands.
		/// </summary>
		public static CommandID CreateCommandId(int commandId)
		{
			return new CommandID(Guids.PackageCommandsIdGuid, commandId);
		}

		/// <summary>
		/// Adds a command to the command service of a package or window pane.
		/// </summary>
		public static void AddCommand(IServiceProvider serviceProvider, EventHandler handler, int commandId)
		{
			AddCommand(serviceProvider, handler, null, commandId);
		}

		/// <summary>
		/// Adds a command whose state the query handler sets before it is shown.
		/// </summary>
		public static void AddCommand(IServiceProvider serviceProvider, EventHandler handler, EventHandler queryHandler, int commandId)
		{
			OleMenuCommand command = new OleMenuCommand(handler, CreateCommandId(commandId));
			if (queryHandler != null)
			{
				command.BeforeQueryStatus += queryHandler;
			}

			GetCommandService(serviceProvider).AddCommand(command);
		}

		/// <summary>
		/// Gets one of AntEater's commands from the command service of a package or window pane.
		/// </summary>
		public static MenuCommand GetCommand(IServiceProvider serviceProvider, int commandId)
		{
			return GetCommandService(serviceProvider).FindCommand(CreateCommandId(commandId));
		}

		private static IMenuCommandService GetCommandService(IServiceProvider serviceProvider)
		{
			return (IMenuCommandService)serviceProvider.GetService(typeof(IMenuCommandService));
		}
	}
}
