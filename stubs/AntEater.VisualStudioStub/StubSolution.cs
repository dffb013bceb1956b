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
	/// Stands in for Visual Studio's solution: the files of one folder are its items.
	/// </summary>
	public class StubSolution : IVsSolution, IVsHierarchy
	{
		private string _folder;
		private uint _lastCookie;
		private Dictionary<uint, IVsSolutionEvents> _solutionEvents = new Dictionary<uint, IVsSolutionEvents>();

		/// <summary>
		/// Serves the files of a folder.
		/// </summary>
		public StubSolution(string folder)
		{
			_folder = folder;
		}

		/// <summary>
		/// Tells the advised listeners that the solution and its project opened, as Visual Studio does.
		/// </summary>
		public void Open()
		{
			// Each listener hears OnAfterOpenSolution and then OnAfterOpenProject, with the
			// solution itself as the only project and both flags zero; in Visual Studio the
			// projects' open events come before OnAfterOpenSolution.
			foreach (IVsSolutionEvents events in new List<IVsSolutionEvents>(_solutionEvents.Values))
			{
				events.OnAfterOpenSolution(null, 0);
				events.OnAfterOpenProject(this, 0);
			}
		}

		/// <summary>
		/// Tells the advised listeners that the solution closed.
		/// </summary>
		public void Close()
		{
			foreach (IVsSolutionEvents events in new List<IVsSolutionEvents>(_solutionEvents.Values))
				events.OnAfterCloseSolution(null);
		}

		private string GetFile(uint itemid)
		{
			// Item ids are 1-based positions among the folder's top-level files, re-read and
			// sorted ordinally on each call, so after a change an id can name another file, where
			// Visual Studio keeps an item's id fixed; with B.txt and a.txt, id 1 is B.txt and id 3
			// gives null.
			string[] files = Directory.GetFiles(_folder);
			Array.Sort(files, StringComparer.Ordinal);
			return itemid >= 1 && itemid <= files.Length ? files[itemid - 1] : null;
		}

		#region IVsSolution Members

		int IVsSolution.GetProjectEnum(uint grfEnumFlags, ref Guid rguidEnumOnlyThisType, out IEnumHierarchies ppenum) { throw new NotImplementedException(); }
		int IVsSolution.CreateProject(ref Guid rguidProjectType, string lpszMoniker, string lpszLocation, string lpszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppProject) { throw new NotImplementedException(); }
		int IVsSolution.GenerateUniqueProjectName(string lpszRoot, out string pbstrProjectName) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectOfGuid(ref Guid rguidProjectID, out IVsHierarchy ppHierarchy) { throw new NotImplementedException(); }
		int IVsSolution.GetGuidOfProject(IVsHierarchy pHierarchy, out Guid pguidProjectID) { throw new NotImplementedException(); }
		int IVsSolution.GetSolutionInfo(out string pbstrSolutionDirectory, out string pbstrSolutionFile, out string pbstrUserOptsFile) { throw new NotImplementedException(); }
		int IVsSolution.AdviseSolutionEvents(IVsSolutionEvents pSink, out uint pdwCookie)
		{
			pdwCookie = ++_lastCookie;
			_solutionEvents.Add(pdwCookie, pSink);
			return VSConstants.S_OK;
		}
		int IVsSolution.UnadviseSolutionEvents(uint dwCookie)
		{
			_solutionEvents.Remove(dwCookie);
			return VSConstants.S_OK;
		}
		int IVsSolution.SaveSolutionElement(uint grfSaveOpts, IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
		int IVsSolution.CloseSolutionElement(uint grfCloseOpts, IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectOfProjref(string pszProjref, out IVsHierarchy ppHierarchy, out string pbstrUpdatedProjref, VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
		int IVsSolution.GetProjrefOfProject(IVsHierarchy pHierarchy, out string pbstrProjref) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.AddVirtualProject(IVsHierarchy pHierarchy, uint grfAddVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.GetItemOfProjref(string pszProjref, out IVsHierarchy ppHierarchy, out uint pitemid, out string pbstrUpdatedProjref, VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
		int IVsSolution.GetProjrefOfItem(IVsHierarchy pHierarchy, uint itemid, out string pbstrProjref) { throw new NotImplementedException(); }
		int IVsSolution.GetItemInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy) { throw new NotImplementedException(); }
		int IVsSolution.GetUniqueNameOfProject(IVsHierarchy pHierarchy, out string pbstrUniqueName) { throw new NotImplementedException(); }
		int IVsSolution.GetProperty(int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsSolution.SetProperty(int propid, object var) { throw new NotImplementedException(); }
		int IVsSolution.OpenSolutionFile(uint grfOpenOpts, string pszFilename) { throw new NotImplementedException(); }
		int IVsSolution.QueryEditSolutionFile(out uint pdwEditResult) { throw new NotImplementedException(); }
		int IVsSolution.CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectFactory(uint dwReserved, Guid[] pguidProjectType, string pszMkProject, out IVsProjectFactory ppProjectFactory) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectTypeGuid(uint dwReserved, string pszMkProject, out Guid pguidProjectType) { throw new NotImplementedException(); }
		int IVsSolution.OpenSolutionViaDlg(string pszStartDirectory, int fDefaultToAllProjectsFilter) { throw new NotImplementedException(); }
		int IVsSolution.AddVirtualProjectEx(IVsHierarchy pHierarchy, uint grfAddVPFlags, ref Guid rguidProjectID) { throw new NotImplementedException(); }
		int IVsSolution.QueryRenameProject(IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved, out int pfRenameCanContinue) { throw new NotImplementedException(); }
		int IVsSolution.OnAfterRenameProject(IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved) { throw new NotImplementedException(); }
		int IVsSolution.RemoveVirtualProject(IVsHierarchy pHierarchy, uint grfRemoveVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.CreateNewProjectViaDlg(string pszExpand, string pszSelect, uint dwReserved) { throw new NotImplementedException(); }
		int IVsSolution.GetVirtualProjectFlags(IVsHierarchy pHierarchy, out uint pgrfAddVPFlags) { throw new NotImplementedException(); }
		int IVsSolution.GenerateNextDefaultProjectName(string pszBaseName, string pszLocation, out string pbstrProjectName) { throw new NotImplementedException(); }
		int IVsSolution.GetProjectFilesInSolution(uint grfGetOpts, uint cProjects, string[] rgbstrProjectNames, out uint pcProjectsFetched)
		{
			// The folder is served as the solution's own items, not as projects.
			pcProjectsFetched = 0;
			return VSConstants.S_OK;
		}
		int IVsSolution.CanCreateNewProjectAtLocation(int fCreateNewSolution, string pszFullProjectFilePath, out int pfCanCreate) { throw new NotImplementedException(); }

		#endregion

		#region IVsHierarchy Members

		int IVsHierarchy.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { throw new NotImplementedException(); }
		int IVsHierarchy.GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
		int IVsHierarchy.QueryClose(out int pfCanClose) { throw new NotImplementedException(); }
		int IVsHierarchy.Close() { throw new NotImplementedException(); }
		int IVsHierarchy.GetGuidProperty(uint itemid, int propid, out Guid pguid) { throw new NotImplementedException(); }
		int IVsHierarchy.SetGuidProperty(uint itemid, int propid, ref Guid rguid) { throw new NotImplementedException(); }
		int IVsHierarchy.GetProperty(uint itemid, int propid, out object pvar)
		{
			string[] files = Directory.GetFiles(_folder);
			Array.Sort(files, StringComparer.Ordinal);
			pvar = null;
			// Only first child, next sibling and name are answered, each from a fresh read of the
			// folder; any other property gives DISP_E_MEMBERNOTFOUND, where Visual Studio
			// hierarchies answer many more.
			switch ((__VSHPROPID)propid)
			{
				case __VSHPROPID.VSHPROPID_FirstChild:
				case __VSHPROPID.VSHPROPID_FirstVisibleChild:
					pvar = itemid == VSConstants.VSITEMID_ROOT && files.Length > 0 ? 1 : unchecked((int)VSConstants.VSITEMID_NIL);
					break;
				case __VSHPROPID.VSHPROPID_NextSibling:
				case __VSHPROPID.VSHPROPID_NextVisibleSibling:
					// The files are leaves in one flat list: with three files the root's first
					// child is 1, item 2's sibling is 3 and item 3's is nil.
					pvar = itemid != VSConstants.VSITEMID_ROOT && itemid < files.Length ? (int)itemid + 1 : unchecked((int)VSConstants.VSITEMID_NIL);
					break;
				case __VSHPROPID.VSHPROPID_Name:
					pvar = Path.GetFileName(itemid == VSConstants.VSITEMID_ROOT ? _folder : GetFile(itemid));
					break;
				default:
					return VSConstants.DISP_E_MEMBERNOTFOUND;
			}
			return VSConstants.S_OK;
		}
		int IVsHierarchy.SetProperty(uint itemid, int propid, object var) { throw new NotImplementedException(); }
		int IVsHierarchy.GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
		{
			ppHierarchyNested = IntPtr.Zero;
			pitemidNested = VSConstants.VSITEMID_NIL;
			return VSConstants.E_FAIL;
		}
		int IVsHierarchy.GetCanonicalName(uint itemid, out string pbstrName)
		{
			pbstrName = itemid == VSConstants.VSITEMID_ROOT ? _folder : GetFile(itemid);
			return pbstrName != null ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
		}
		int IVsHierarchy.ParseCanonicalName(string pszName, out uint pitemid) { throw new NotImplementedException(); }
		int IVsHierarchy.Unused0() { throw new NotImplementedException(); }
		int IVsHierarchy.AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsHierarchy.Unused1() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused2() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused3() { throw new NotImplementedException(); }
		int IVsHierarchy.Unused4() { throw new NotImplementedException(); }

		#endregion
	}
}
