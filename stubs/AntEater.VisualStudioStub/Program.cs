/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Starts the stand-in for Visual Studio on a folder of build files.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Opens the folder given, or the current one, as the solution.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
			Application.EnableVisualStyles();
			using (StubHost host = new StubHost(folder))
			{
				Application.Run(host.MainForm);
			}
		}
	}
}
