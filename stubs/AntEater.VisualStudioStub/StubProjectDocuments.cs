/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic; what Visual Studio would do that AntEater
 * does not use throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Stands in for Visual Studio's project document tracker: it tells its listeners when a file of the folder is added, removed or renamed.
	/// </summary>
	public class StubProjectDocuments : IVsTrackProjectDocuments2
	{
		private uint _lastCookie;
		private Dictionary<uint, IVsTrackProjectDocumentsEvents2> _events = new Dictionary<uint, IVsTrackProjectDocumentsEvents2>();

		/// <summary>
		/// Tells the listeners about a change seen in the folder.
		/// </summary>
		public void FileChanged(object sender, FileSystemEventArgs e)
		{
			string[] files = new string[] { e.FullPath };
			// Each listener gets a null project array and null flags for the one changed file,
			// where Visual Studio names the owning project; a plain content change raises nothing.
			foreach (IVsTrackProjectDocumentsEvents2 events in new List<IVsTrackProjectDocumentsEvents2>(_events.Values))
			{
				if (e.ChangeType == WatcherChangeTypes.Created)
					events.OnAfterAddFilesEx(1, 1, null, new int[] { 0 }, files, null);
				else if (e.ChangeType == WatcherChangeTypes.Deleted)
					events.OnAfterRemoveFiles(1, 1, null, new int[] { 0 }, files, null);
				else if (e.ChangeType == WatcherChangeTypes.Renamed)
					events.OnAfterRenameFiles(1, 1, null, new int[] { 0 }, new string[] { ((RenamedEventArgs)e).OldFullPath }, files, null);
			}
		}

		#region IVsTrackProjectDocuments2 Members

		int IVsTrackProjectDocuments2.BeginBatch() { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.EndBatch() { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.Flush() { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryAddFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYADDFILEFLAGS[] rgFlags, VSQUERYADDFILERESULTS[] pSummaryResult, VSQUERYADDFILERESULTS[] rgResults) { throw new NotImplementedException(); }
		/// <summary>
		/// In Visual Studio, a project's OnAfter calls here are passed on to the advised listeners;
		/// in this stub they throw, so FileChanged is the only source of events.
		/// </summary>
		int IVsTrackProjectDocuments2.OnAfterAddFilesEx(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSADDFILEFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterAddFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterAddDirectoriesEx(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSADDDIRECTORYFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterAddDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterRemoveFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSREMOVEFILEFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterRemoveDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSREMOVEDIRECTORYFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryRenameFiles(IVsProject pProject, int cFiles, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEFILEFLAGS[] rgFlags, VSQUERYRENAMEFILERESULTS[] pSummaryResult, VSQUERYRENAMEFILERESULTS[] rgResults) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryRenameFile(IVsProject pProject, string pszMkOldName, string pszMkNewName, VSRENAMEFILEFLAGS flags, out int pfRenameCanContinue) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterRenameFiles(IVsProject pProject, int cFiles, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEFILEFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterRenameFile(IVsProject pProject, string pszMkOldName, string pszMkNewName, VSRENAMEFILEFLAGS flags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryRenameDirectories(IVsProject pProject, int cDirs, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEDIRECTORYFLAGS[] rgFlags, VSQUERYRENAMEDIRECTORYRESULTS[] pSummaryResult, VSQUERYRENAMEDIRECTORYRESULTS[] rgResults) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterRenameDirectories(IVsProject pProject, int cDirs, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEDIRECTORYFLAGS[] rgFlags) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.AdviseTrackProjectDocumentsEvents(IVsTrackProjectDocumentsEvents2 pEventSink, out uint pdwCookie)
		{
			pdwCookie = ++_lastCookie;
			_events.Add(pdwCookie, pEventSink);
			return VSConstants.S_OK;
		}
		int IVsTrackProjectDocuments2.UnadviseTrackProjectDocumentsEvents(uint dwCookie)
		{
			_events.Remove(dwCookie);
			return VSConstants.S_OK;
		}
		int IVsTrackProjectDocuments2.OnQueryAddDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYADDDIRECTORYFLAGS[] rgFlags, VSQUERYADDDIRECTORYRESULTS[] pSummaryResult, VSQUERYADDDIRECTORYRESULTS[] rgResults) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryRemoveFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYREMOVEFILEFLAGS[] rgFlags, VSQUERYREMOVEFILERESULTS[] pSummaryResult, VSQUERYREMOVEFILERESULTS[] rgResults) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnQueryRemoveDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYREMOVEDIRECTORYFLAGS[] rgFlags, VSQUERYREMOVEDIRECTORYRESULTS[] pSummaryResult, VSQUERYREMOVEDIRECTORYRESULTS[] rgResults) { throw new NotImplementedException(); }
		int IVsTrackProjectDocuments2.OnAfterSccStatusChanged(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, uint[] rgdwSccStatus) { throw new NotImplementedException(); }

		#endregion
	}
}
