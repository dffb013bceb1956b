/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic; what Visual Studio would do that AntEater
 * does not use throws NotImplementedException.
 */
using System;
using System.IO;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Stands in for Visual Studio's document opener: it finds the folder's files, and reports the documents it is asked to open.
	/// </summary>
	public class StubOpenDocument : IVsUIShellOpenDocument
	{
		private string _folder;

		/// <summary>
		/// Occurs when a document is to be opened, with a line that tells which and how.
		/// </summary>
		public event EventHandler<OpenedEventArgs> Opened;

		/// <summary>
		/// Finds the files of a folder.
		/// </summary>
		public StubOpenDocument(string folder)
		{
			_folder = folder;
		}

		/// <summary>
		/// Reports a document whose frame is shown.
		/// </summary>
		public void Report(OpenedEventArgs document)
		{
			if (Opened != null)
				Opened(this, document);
		}

		#region IVsUIShellOpenDocument Members

		/// <summary>
		/// Every document is reported as not open and no frame is given, where Visual Studio
		/// answers from the editors it has open.
		/// </summary>
		int IVsUIShellOpenDocument.IsDocumentOpen(IVsUIHierarchy pHierCaller, uint itemidCaller, string pszMkDocument, ref Guid rguidLogicalView, uint grfIDO, out IVsUIHierarchy ppHierOpen, uint[] pitemidOpen, out IVsWindowFrame ppWindowFrame, out int pfOpen)
		{
			ppHierOpen = null;
			ppWindowFrame = null;
			pfOpen = 0;
			return VSConstants.S_OK;
		}

		int IVsUIShellOpenDocument.IsDocumentInAProject(string pszMkDocument, out IVsUIHierarchy ppUIH, out uint pitemid, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out int pDocInProj) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenDocumentViaProject(string pszMkDocument, ref Guid rguidLogicalView, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out IVsUIHierarchy ppHier, out uint pitemid, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenStandardEditor(uint grfOpenStandard, string pszMkDocument, ref Guid rguidLogicalView, string pszOwnerCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.OpenStandardPreviewer(uint ospOpenDocPreviewer, string pszURL, VSPREVIEWRESOLUTION resolution, uint dwReserved) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.GetStandardEditorFactory(uint dwReserved, ref Guid pguidEditorType, string pszMkDocument, ref Guid rguidLogicalView, out string pbstrPhysicalView, out IVsEditorFactory ppEF) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.MapLogicalView(ref Guid rguidEditorType, ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			// No editor is registered with the stand-in, so every view is the primary one.
			pbstrPhysicalView = null;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// No editor is created, and the flags, hierarchy and caption are ignored; the returned
		/// frame only raises Opened when shown, where Visual Studio loads the document into that
		/// editor.
		/// </summary>
		int IVsUIShellOpenDocument.OpenSpecificEditor(uint grfOpenSpecific, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, string pszOwnerCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, Microsoft.VisualStudio.OLE.Interop.IServiceProvider pSPHierContext, out IVsWindowFrame ppWindowFrame)
		{
			ppWindowFrame = new StubWindowFrame(this, new OpenedEventArgs(pszMkDocument, rguidEditorType, rguidLogicalView));
			return VSConstants.S_OK;
		}

		int IVsUIShellOpenDocument.InitializeEditorInstance(uint grfIEI, IntPtr punkDocView, IntPtr punkDocData, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, string pszOwnerCaption, string pszEditorCaption, IVsUIHierarchy pHier, uint itemid, IntPtr punkDocDataExisting, Microsoft.VisualStudio.OLE.Interop.IServiceProvider pSPHierContext, ref Guid rguidCmdUI, out IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.IsSpecificDocumentViewOpen(IVsUIHierarchy pHierCaller, uint itemidCaller, string pszMkDocument, ref Guid rguidEditorType, string pszPhysicalView, uint grfIDO, out IVsUIHierarchy ppHierOpen, out uint pitemidOpen, out IVsWindowFrame ppWindowFrame, out int pfOpen)
		{
			ppHierOpen = null;
			pitemidOpen = VSConstants.VSITEMID_NIL;
			ppWindowFrame = null;
			pfOpen = 0;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// No project is looked up, so the provider and hierarchy come back null and the item is
		/// nil, where Visual Studio opens the document through the project that holds it.
		/// </summary>
		int IVsUIShellOpenDocument.OpenDocumentViaProjectWithSpecific(string pszMkDocument, uint grfEditorFlags, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out IVsUIHierarchy ppHier, out uint pitemid, out IVsWindowFrame ppWindowFrame)
		{
			ppSP = null;
			ppHier = null;
			pitemid = VSConstants.VSITEMID_NIL;
			ppWindowFrame = new StubWindowFrame(this, new OpenedEventArgs(pszMkDocument, rguidEditorType, rguidLogicalView));
			return VSConstants.S_OK;
		}

		int IVsUIShellOpenDocument.OpenCopyOfStandardEditor(IVsWindowFrame pWindowFrame, ref Guid rguidLogicalView, out IVsWindowFrame ppNewWindowFrame) { throw new NotImplementedException(); }
		int IVsUIShellOpenDocument.GetFirstDefaultPreviewer(out string pbstrDefBrowserPath, out int pfIsInternalBrowser, out int pfIsSystemBrowser) { throw new NotImplementedException(); }
		/// <summary>
		/// Only the constructor's folder is searched and the flags are ignored; Visual Studio
		/// searches the projects of the solution.
		/// </summary>
		int IVsUIShellOpenDocument.SearchProjectsForRelativePath(uint grfRPS, string pszRelPath, string[] pbstrAbsPath)
		{
			string path = Path.Combine(_folder, pszRelPath);
			pbstrAbsPath[0] = File.Exists(path) ? Path.GetFullPath(path) : null;
			return pbstrAbsPath[0] != null ? VSConstants.S_OK : VSConstants.S_FALSE;
		}
		int IVsUIShellOpenDocument.AddStandardPreviewer(string pszExePath, string pszDisplayName, int fUseDDE, string pszDDEService, string pszDDETopicOpenURL, string pszDDEItemOpenURL, string pszDDETopicActivate, string pszDDEItemActivate, uint aspAddPreviewerFlags) { throw new NotImplementedException(); }

		#endregion
	}
}
