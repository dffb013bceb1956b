/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic; what Visual Studio would do that AntEater
 * does not use throws NotImplementedException.
 */
using System;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Stands in for Visual Studio's running document table: no document is open in it.
	/// </summary>
	public class StubRunningDocumentTable : IVsRunningDocumentTable
	{
		#region IVsRunningDocumentTable Members

		int IVsRunningDocumentTable.RegisterAndLockDocument(uint grfRDTLockType, string pszMkDocument, IVsHierarchy pHier, uint itemid, IntPtr punkDocData, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.LockDocument(uint grfRDTLockType, uint dwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.UnlockDocument(uint grfRDTLockType, uint dwCookie) { throw new NotImplementedException(); }
		/// <summary>
		/// No document is ever found or locked: this always returns S_FALSE with a nil item and a
		/// zero cookie, where Visual Studio finds a registered document and takes the requested
		/// lock.
		/// </summary>
		int IVsRunningDocumentTable.FindAndLockDocument(uint dwRDTLockType, string pszMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData, out uint pdwCookie)
		{
			ppHier = null;
			pitemid = VSConstants.VSITEMID_NIL;
			ppunkDocData = IntPtr.Zero;
			pdwCookie = 0;
			return VSConstants.S_FALSE;
		}
		int IVsRunningDocumentTable.RenameDocument(string pszMkDocumentOld, string pszMkDocumentNew, IntPtr pHier, uint itemidNew) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.AdviseRunningDocTableEvents(IVsRunningDocTableEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.UnadviseRunningDocTableEvents(uint dwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.GetDocumentInfo(uint docCookie, out uint pgrfRDTFlags, out uint pdwReadLocks, out uint pdwEditLocks, out string pbstrMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.NotifyDocumentChanged(uint dwCookie, uint grfDocChanged) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.NotifyOnAfterSave(uint dwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.GetRunningDocumentsEnum(out IEnumRunningDocuments ppenum) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.SaveDocuments(uint grfSaveOpts, IVsHierarchy pHier, uint itemid, uint docCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.NotifyOnBeforeSave(uint dwCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.RegisterDocumentLockHolder(uint grfRDLH, uint dwCookie, IVsDocumentLockHolder pLockHolder, out uint pdwLHCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.UnregisterDocumentLockHolder(uint dwLHCookie) { throw new NotImplementedException(); }
		int IVsRunningDocumentTable.ModifyDocumentFlags(uint docCookie, uint grfFlags, int fSet) { throw new NotImplementedException(); }

		#endregion
	}
}
