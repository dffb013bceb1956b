/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using AntEater.Integration;
using AntEater.Integration.ToolWindows;
using AntEater.Runtime;

using Microsoft.VisualStudio.OLE.Interop;

using IServiceProvider = System.IServiceProvider;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Stands in for Visual Studio with a solution over one folder: it starts SolutionManager, opens
	/// the solution, and shows the Target Execution tool window with the output and the tool bar that
	/// the package's command table gives the window.
	/// </summary>
	public class StubHost : IDisposable
	{
		private FileSystemWatcher _watcher;
		private ToolStrip _toolbar = new ToolStrip();
		private TextBox _output = new TextBox();
		private ToolStripStatusLabel _status = new ToolStripStatusLabel();

		/// <summary>
		/// Opens a folder as the solution and creates the tool window.
		/// </summary>
		/// <param name="folder">The folder.</param>
		public StubHost(string folder)
		{
			Services = new StubServiceProvider(folder);
			Services.OpenDocument.Opened += DocumentOpened;
			SolutionManager.Initialize(Services, AntEaterRuntime.Instance);
			Services.Solution.Open();

			ToolWindow = new TargetExecutionToolWindow();
			ToolWindow.OnToolWindowCreated();

			MainForm = CreateForm(folder);
			_watcher = new FileSystemWatcher(folder);
			_watcher.SynchronizingObject = MainForm;
			_watcher.Created += Services.ProjectDocuments.FileChanged;
			_watcher.Deleted += Services.ProjectDocuments.FileChanged;
			_watcher.Renamed += Services.ProjectDocuments.FileChanged;
			_watcher.EnableRaisingEvents = true;
			Application.Idle += delegate { UpdateToolbar(); };
		}

		/// <summary>
		/// Gets the services Visual Studio would give.
		/// </summary>
		public StubServiceProvider Services { get; private set; }

		/// <summary>
		/// Gets the tool window.
		/// </summary>
		public TargetExecutionToolWindow ToolWindow { get; private set; }

		/// <summary>
		/// Gets the main window.
		/// </summary>
		public Form MainForm { get; private set; }

		/// <summary>
		/// Asks the tool window's command service for a command's state, as Visual Studio does before it shows a command.
		/// </summary>
		/// <returns>The OLECMDF flags.</returns>
		public OLECMDF QueryStatus(int commandId)
		{
			Guid group = Guids.PackageCommandsIdGuid;
			OLECMD[] commands = new OLECMD[] { new OLECMD() };
			commands[0].cmdID = (uint)commandId;
			CommandTarget.QueryStatus(ref group, 1, commands, IntPtr.Zero);
			return (OLECMDF)commands[0].cmdf;
		}

		/// <summary>
		/// Runs a command through the tool window's command service, as Visual Studio does when the user picks it.
		/// </summary>
		public void Execute(int commandId)
		{
			Guid group = Guids.PackageCommandsIdGuid;
			CommandTarget.Exec(ref group, (uint)commandId, 0, IntPtr.Zero, IntPtr.Zero);
			UpdateToolbar();
		}

		private IOleCommandTarget CommandTarget
		{
			get { return (IOleCommandTarget)((IServiceProvider)ToolWindow).GetService(typeof(IMenuCommandService)); }
		}

		private void UpdateToolbar()
		{
			foreach (ToolStripItem button in _toolbar.Items)
			{
				OLECMDF state = QueryStatus((int)button.Tag);
				button.Visible = (state & OLECMDF.OLECMDF_INVISIBLE) == 0;
				button.Enabled = (state & OLECMDF.OLECMDF_ENABLED) != 0;
			}
		}

		private Form CreateForm(string folder)
		{
			string tablePath = Path.Combine(Path.GetDirectoryName(new Uri(typeof(StubHost).Assembly.CodeBase).LocalPath), "AntEater.vsct");
			foreach (KeyValuePair<int, string> command in new StubCommandTable(tablePath).GetToolbarButtons(ToolWindow.ToolBar))
			{
				ToolStripButton button = new ToolStripButton(command.Value);
				button.Tag = command.Key;
				button.Click += delegate { Execute((int)button.Tag); };
				_toolbar.Items.Add(button);
			}

			_toolbar.LayoutStyle = ToolStripLayoutStyle.Flow;
			Control window = (Control)ToolWindow.Window;
			window.Dock = DockStyle.Fill;
			Panel toolWindowPanel = new Panel();
			toolWindowPanel.Dock = DockStyle.Left;
			toolWindowPanel.Width = 420;
			toolWindowPanel.Controls.Add(window);
			toolWindowPanel.Controls.Add(_toolbar);

			_output.Multiline = true;
			_output.ReadOnly = true;
			_output.ScrollBars = ScrollBars.Both;
			_output.Font = new Font(FontFamily.GenericMonospace, 9);
			_output.Dock = DockStyle.Fill;
			AntEaterRuntime.Instance.Output.Changed += delegate { _output.Text = AntEaterRuntime.Instance.Output.Text; };

			StatusStrip statusStrip = new StatusStrip();
			statusStrip.Items.Add(_status);

			Form form = new Form();
			form.Text = "AntEater in the Visual Studio stand-in - " + folder;
			form.Size = new Size(960, 600);
			form.Controls.Add(_output);
			form.Controls.Add(new Splitter());
			form.Controls.Add(toolWindowPanel);
			form.Controls.Add(statusStrip);
			return form;
		}

		private void DocumentOpened(object sender, OpenedEventArgs e)
		{
			_status.Text = e.ToString();
			Console.WriteLine(e.ToString());
		}

		/// <summary>
		/// Closes the solution and stops watching the folder.
		/// </summary>
		public void Dispose()
		{
			_watcher.Dispose();
			Services.Solution.Close();
			MainForm.Dispose();
		}
	}
}
