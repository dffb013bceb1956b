/*
 * Creates the build file designer for Visual Studio. SetSite stores the shell's service provider,
 * and MapLogicalView accepts the primary and designer views. CreateEditorInstance pairs a new
 * BuildFileEditorPane with a text buffer: it reuses the document's open buffer, or creates one
 * through the local registry. The buffer is the document data the shell tracks, and the pane is
 * the view over it. SetSite has to run before a new buffer is created, because CreateTextLines
 * reads the provider that SetSite stores. Dispose releases that provider.
 */
using System;
using System.Runtime.InteropServices;

using AntEater.Runtime;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using Microsoft.VisualStudio.OLE.Interop;

using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace AntEater.Integration.Editors
{
	/// <summary>
	/// Creates the build file designer: a <see cref="BuildFileEditorPane"/> on the document's text buffer.
	/// </summary>
	[Guid(Guids.BuildFileEditorFactoryId)]
	[CLSCompliant(false)]
	public sealed class BuildFileEditorFactory : IVsEditorFactory, IDisposable
	{
		/// <summary>
		/// Handed unchanged to every pane this factory creates.
		/// </summary>
		private IAntEaterRuntime _runtime;
		/// <summary>
		/// Wraps the OLE provider passed to SetSite; null before SetSite and after Dispose.
		/// </summary>
		private Microsoft.VisualStudio.Shell.ServiceProvider _serviceProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="BuildFileEditorFactory"/> class.
		/// </summary>
		/// <param name="runtime">The runtime the panes work in.</param>
		public BuildFileEditorFactory(IAntEaterRuntime runtime)
		{
			_runtime = runtime;
		}

		#region IVsEditorFactory Members

		int IVsEditorFactory.SetSite(IOleServiceProvider psp)
		{
			_serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(psp);
			return ErrorConstants.S_OK;
		}

		int IVsEditorFactory.MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			// Both accepted views map to the default physical view, which the null out value
			// stands for. Any other logical view gets E_NOTIMPL.
			if (rguidLogicalView == VSConstants.LOGVIEWID_Primary || rguidLogicalView == VSConstants.LOGVIEWID_Designer)
			{
				return ErrorConstants.S_OK;
			}

			return ErrorConstants.E_NOTIMPL;
		}

		int IVsEditorFactory.CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = null;
			// Every out parameter gets a value before any return, so the incompatible-data return
			// below also leaves them assigned.
			pguidCmdUI = Guids.BuildFileEditorFactoryIdGuid;
			pgrfCDW = 0;

			// The designer edits the text buffer that the document already has, or a new one.
			IVsTextLines textLines;
			if (punkDocDataExisting != IntPtr.Zero)
			{
				// Existing doc data that is not an IVsTextLines buffer is refused with
				// VS_E_INCOMPATIBLEDOCDATA, and no pane is created for it.
				textLines = Marshal.GetObjectForIUnknown(punkDocDataExisting) as IVsTextLines;
				if (textLines == null)
				{
					return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
				}
			}
			else
			{
				textLines = CreateTextLines();
			}

			BuildFileEditorPane pane = new BuildFileEditorPane(_runtime, pszMkDocument, textLines);
			// Each GetIUnknownForObject call adds a COM reference, which passes to the caller
			// through the out pointer.
			ppunkDocView = Marshal.GetIUnknownForObject(pane);
			// Returned even when it is the existing buffer, so the shell gets back the same doc
			// data it offered.
			ppunkDocData = Marshal.GetIUnknownForObject(textLines);
			pbstrEditorCaption = Strings.BuildFileEditorCaption;
			return ErrorConstants.S_OK;
		}

		int IVsEditorFactory.Close()
		{
			return ErrorConstants.S_OK;
		}

		#endregion IVsEditorFactory Members

		private IVsTextLines CreateTextLines()
		{
			ILocalRegistry registry = (ILocalRegistry)_serviceProvider.GetService(typeof(SLocalRegistry));
			Guid textLinesId = typeof(IVsTextLines).GUID;
			IntPtr unknown;
			// Creates the shell's text buffer class in-process and asks for its IVsTextLines
			// interface, failing with an exception on a bad HRESULT.
			ErrorHandler.ThrowOnFailure(registry.CreateInstance(typeof(VsTextBufferClass).GUID, null, ref textLinesId, (uint)CLSCTX.CLSCTX_INPROC_SERVER, out unknown));
			try
			{
				IVsTextLines textLines = (IVsTextLines)Marshal.GetObjectForIUnknown(unknown);
				((IObjectWithSite)textLines).SetSite(_serviceProvider.GetService(typeof(IOleServiceProvider)));
				return textLines;
			}
			finally
			{
				// The runtime wrapper holds its own reference, so the reference that
				// CreateInstance returned is released whether or not the cast or the siting
				// succeeds.
				Marshal.Release(unknown);
			}
		}

		/// <summary>
		/// Releases the site.
		/// </summary>
		public void Dispose()
		{
			// The null check and reset make a second Dispose do nothing.
			if (_serviceProvider != null)
			{
				_serviceProvider.Dispose();
				_serviceProvider = null;
			}
		}
	}
}
