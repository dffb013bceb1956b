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
	/// Stands in for the window frame of a document the stand-in was asked to open: showing it reports the document.
	/// </summary>
	public class StubWindowFrame : IVsWindowFrame
	{
		private StubOpenDocument _owner;
		private OpenedEventArgs _document;

		/// <summary>
		/// A frame for a document to open.
		/// </summary>
		public StubWindowFrame(StubOpenDocument owner, OpenedEventArgs document)
		{
			_owner = owner;
			_document = document;
		}

		#region IVsWindowFrame Members

		int IVsWindowFrame.Show()
		{
			_owner.Report(_document);
			return VSConstants.S_OK;
		}
		int IVsWindowFrame.Hide() { throw new NotImplementedException(); }
		int IVsWindowFrame.IsVisible() { throw new NotImplementedException(); }
		int IVsWindowFrame.ShowNoActivate() { throw new NotImplementedException(); }
		int IVsWindowFrame.CloseFrame(uint grfSaveOptions) { throw new NotImplementedException(); }
		int IVsWindowFrame.SetFramePos(VSSETFRAMEPOS dwSFP, ref Guid rguidRelativeTo, int x, int y, int cx, int cy) { throw new NotImplementedException(); }
		int IVsWindowFrame.GetFramePos(VSSETFRAMEPOS[] pdwSFP, out Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { throw new NotImplementedException(); }
		int IVsWindowFrame.GetProperty(int propid, out object pvar) { throw new NotImplementedException(); }
		int IVsWindowFrame.SetProperty(int propid, object var) { throw new NotImplementedException(); }
		int IVsWindowFrame.GetGuidProperty(int propid, out Guid pguid) { throw new NotImplementedException(); }
		int IVsWindowFrame.SetGuidProperty(int propid, ref Guid rguid) { throw new NotImplementedException(); }
		int IVsWindowFrame.QueryViewInterface(ref Guid riid, out IntPtr ppv) { throw new NotImplementedException(); }
		int IVsWindowFrame.IsOnScreen(out int pfOnScreen) { throw new NotImplementedException(); }

		#endregion
	}
}
