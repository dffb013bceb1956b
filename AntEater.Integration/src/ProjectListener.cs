/*
 * Turns Visual Studio's project-document notifications into three plain events: ItemAdded for
 * added files or folders, ItemDeleted for removed ones and ItemRenamed for renamed ones. Each of
 * those notifications goes through Raise, which drops everything the shell passed, including
 * projects, counts and paths. A subscriber therefore learns only that something changed and has to
 * inspect the project again itself. The query notifications and the source control status
 * notification raise nothing, and every method returns S_OK.
 */
using System;

using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.Integration
{
	/// <summary>
	/// Tells when files or folders are added to, removed from or renamed in a project.
	/// </summary>
	internal class ProjectListener : IVsTrackProjectDocumentsEvents2
	{
		/// <summary>
		/// Raised for files and folders alike, once per shell notification, however many items that
		/// notification covers.
		/// </summary>
		public event EventHandler<EventArgs> ItemAdded;
		public event EventHandler<EventArgs> ItemDeleted;
		public event EventHandler<EventArgs> ItemRenamed;

		/// <summary>
		/// The handler arrives as a parameter, so the null check and the call use the same delegate
		/// even if subscribers change in between. A new, empty EventArgs goes with each raise. An
		/// exception from a subscriber leaves this method before S_OK is returned.
		/// </summary>
		private static int Raise(EventHandler<EventArgs> handler, object sender)
		{
			if (handler != null)
			{
				handler(sender, new EventArgs());
			}

			// S_OK is returned whether or not anyone subscribed.
			return ErrorConstants.S_OK;
		}

		#region IVsTrackProjectDocumentsEvents2 Members

		/// <summary>
		/// Raises ItemAdded once for the whole batch; cFiles and the added paths in
		/// rgpszMkDocuments are not passed on.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnAfterAddFilesEx(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSADDFILEFLAGS[] rgFlags)
		{
			return Raise(ItemAdded, this);
		}

		/// <summary>
		/// Added folders go through the same event as added files, so subscribers cannot tell the
		/// two apart.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnAfterAddDirectoriesEx(int cProjects, int cDirectories, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSADDDIRECTORYFLAGS[] rgFlags)
		{
			return Raise(ItemAdded, this);
		}

		/// <summary>
		/// Reported after the removal; the removed paths are dropped, so subscribers cannot tell
		/// which items went.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnAfterRemoveFiles(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSREMOVEFILEFLAGS[] rgFlags)
		{
			return Raise(ItemDeleted, this);
		}

		int IVsTrackProjectDocumentsEvents2.OnAfterRemoveDirectories(int cProjects, int cDirectories, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, VSREMOVEDIRECTORYFLAGS[] rgFlags)
		{
			return Raise(ItemDeleted, this);
		}

		/// <summary>
		/// The old and new names in rgszMkOldNames and rgszMkNewNames are not forwarded;
		/// subscribers see only that a rename happened.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnAfterRenameFiles(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEFILEFLAGS[] rgFlags)
		{
			return Raise(ItemRenamed, this);
		}

		int IVsTrackProjectDocumentsEvents2.OnAfterRenameDirectories(int cProjects, int cDirs, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgszMkOldNames, string[] rgszMkNewNames, VSRENAMEDIRECTORYFLAGS[] rgFlags)
		{
			return Raise(ItemRenamed, this);
		}

		/// <summary>
		/// Source control status changes raise no event.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnAfterSccStatusChanged(int cProjects, int cFiles, IVsProject[] rgpProjects, int[] rgFirstIndices, string[] rgpszMkDocuments, uint[] rgdwSccStatus)
		{
			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// The query callbacks come before a change. They leave rgResults and pSummaryResult
		/// unwritten, raise no event, and return S_OK.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnQueryAddDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYADDDIRECTORYFLAGS[] rgFlags, VSQUERYADDDIRECTORYRESULTS[] pSummaryResult, VSQUERYADDDIRECTORYRESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		int IVsTrackProjectDocumentsEvents2.OnQueryAddFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYADDFILEFLAGS[] rgFlags, VSQUERYADDFILERESULTS[] pSummaryResult, VSQUERYADDFILERESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		int IVsTrackProjectDocumentsEvents2.OnQueryRemoveDirectories(IVsProject pProject, int cDirectories, string[] rgpszMkDocuments, VSQUERYREMOVEDIRECTORYFLAGS[] rgFlags, VSQUERYREMOVEDIRECTORYRESULTS[] pSummaryResult, VSQUERYREMOVEDIRECTORYRESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		int IVsTrackProjectDocumentsEvents2.OnQueryRemoveFiles(IVsProject pProject, int cFiles, string[] rgpszMkDocuments, VSQUERYREMOVEFILEFLAGS[] rgFlags, VSQUERYREMOVEFILERESULTS[] pSummaryResult, VSQUERYREMOVEFILERESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		int IVsTrackProjectDocumentsEvents2.OnQueryRenameDirectories(IVsProject pProject, int cDirs, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEDIRECTORYFLAGS[] rgFlags, VSQUERYRENAMEDIRECTORYRESULTS[] pSummaryResult, VSQUERYRENAMEDIRECTORYRESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// As with the other query callbacks, a pending file rename raises nothing; ItemRenamed
		/// follows only from OnAfterRenameFiles.
		/// </summary>
		int IVsTrackProjectDocumentsEvents2.OnQueryRenameFiles(IVsProject pProject, int cFiles, string[] rgszMkOldNames, string[] rgszMkNewNames, VSQUERYRENAMEFILEFLAGS[] rgFlags, VSQUERYRENAMEFILERESULTS[] pSummaryResult, VSQUERYRENAMEFILERESULTS[] rgResults)
		{
			return ErrorConstants.S_OK;
		}

		#endregion IVsTrackProjectDocumentsEvents2 Members
	}
}
