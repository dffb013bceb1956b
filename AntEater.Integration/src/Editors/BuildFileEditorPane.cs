/*
 * Hosts a graphical build file designer as a Visual Studio window pane and keeps it in step with
 * the document's text buffer. SetSite must run before CreatePaneWindow, because creation registers
 * buffer events through the service provider that SetSite stores. Creation parses the buffer text
 * into a BuildFile definition, hooks that definition's Changed event and docks the presenter's
 * view inside this control. From then on, text edits are reparsed into a fresh definition, and
 * designer changes are serialized back over the whole buffer once the file is confirmed editable.
 * The _isEditing flag keeps a designer write from being read back as a text edit.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AntEater.ComponentModel;
using AntEater.Runtime;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.UI;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IServiceProvider=System.IServiceProvider;

namespace AntEater.Integration.Editors
{
	/// <summary>
	/// Provides the build file editor pane.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class BuildFileEditorPane : UserControl, IVsWindowPane, IVsTextLinesEvents, IVsDeferredDocView
	{
		/// <summary>
		/// Set by SetSite and used to reach the text manager, the query-edit service and the
		/// exception display, so it must be present before CreatePaneWindow.
		/// </summary>
		private ServiceProvider _serviceProvider;
		private string _filename;
		/// <summary>
		/// Text buffer shared with other views of the same document; Dispose sets it to null, so a
		/// later Dispose does not unregister a second time.
		/// </summary>
		private IVsTextLines _textLines;
		/// <summary>
		/// Cookie returned by AdviseTextLinesEvents; UnadviseTextLinesEvents needs the same value
		/// to detach this pane.
		/// </summary>
		private uint _textLinesEventCookie;
		/// <summary>
		/// True only while Changed writes serialized text into the buffer, so OnChangeLineText
		/// ignores the notifications caused by that write instead of reparsing them.
		/// </summary>
		private bool _isEditing;
		/// <summary>
		/// Reentrancy guard: a nested IsFileEditable call made while a query is already running
		/// returns false without asking again.
		/// </summary>
		private bool _isCheckingFileEditable;

		private IAntEaterRuntime _runtime;
		private BuildFile _buildFile;
		private IBuildFilePresenter _buildFilePresenter;

		#region Constructors

		/// <summary>
		/// With a null buffer and filename, InitializeBuildFile does nothing, so a pane built this
		/// way stays empty.
		/// </summary>
		private BuildFileEditorPane() : this(null, null, null) { }

		public BuildFileEditorPane(IAntEaterRuntime runtime, string filename, IVsTextLines textLines)
		{
			InitializeComponent();
			this._runtime = runtime;
			this._textLines = textLines;
			this._filename = filename;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Does nothing unless both a buffer and a filename were given; the presenter is only
		/// attached when parsing produced a definition, so a failed parse leaves the pane without a
		/// view.
		/// </summary>
		private void InitializeBuildFile()
		{
			if (_textLines != null && _filename != null)
			{
				RegisterEvents();
				_buildFile = new BuildFile(_filename);
				SetTextInBuildFile(GetTextOfTextLines());
				if (_buildFile.Definition != null)
				{
					_buildFile.Definition.Changed += Changed;
					InitializePresenter();
				}
			}

		}

		private void InitializePresenter()
		{
			// If the runtime has no IBuildFilePresenter registered, no view is added and
			// RefreshView becomes a no-op.
			_buildFilePresenter = _runtime.Presenters.GetService(typeof(IBuildFilePresenter)) as IBuildFilePresenter;
			if (_buildFilePresenter != null)
			{
				_buildFilePresenter.BuildFile = _buildFile;
				_buildFilePresenter.OpenFile += PresenterOpenFile;

				Control control = _buildFilePresenter.View.Surface;
				// Fill docking makes the presenter's view follow the pane's size.
				control.Dock = DockStyle.Fill;
				this.Controls.Add(control);
			}
		}

		private void RefreshView()
		{
			if (_buildFilePresenter != null)
			{
				_buildFilePresenter.Refresh();
			}
		}

		/// <summary>
		/// Writes the text into a memory stream and rewinds it so the transformation reads from the
		/// start; without the Seek it would start at the end and read nothing. The definition and
		/// the message list are both replaced with the transformation's result.
		/// </summary>
		private void SetTextInBuildFile(string text)
		{
			IXmlToBuildElementTransformationService xmlToBuildElementTransformationService = _runtime.RuntimeServices.GetService(typeof(IXmlToBuildElementTransformationService)) as IXmlToBuildElementTransformationService;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				StreamWriter streamWriter = new StreamWriter(memoryStream);
				streamWriter.Write(text);
				streamWriter.Flush();

				memoryStream.Seek(0, SeekOrigin.Begin);

				XmlToBuildElementTransformationResult result = xmlToBuildElementTransformationService.Transform(memoryStream, _buildFile.BuildFilePath);
				_buildFile.Definition = result.BuildFileDefinition;

				_buildFile.Messages.Clear();
				_buildFile.Messages.AddRange(result.Errors);
			}
		}

		/// <summary>
		/// Inverse of SetTextInBuildFile: serializes the current definition, replaces the messages
		/// with the serialization errors and reads the result stream to its end.
		/// </summary>
		private string GetTextOfBuildFile()
		{
			string text = string.Empty;
			IBuildElementToXmlTransformationService buildElementToXmlTransformationService = _runtime.RuntimeServices.GetService(typeof(IBuildElementToXmlTransformationService)) as IBuildElementToXmlTransformationService;
			BuildElementToXmlTransformationResult result = buildElementToXmlTransformationService.Transform(_buildFile.Definition, _buildFile.BuildFilePath);
			_buildFile.Messages.Clear();
			_buildFile.Messages.AddRange(result.Errors);
			using (StreamReader streamReader = new StreamReader(result.BuildFile))
			{
				text = streamReader.ReadToEnd();
			}

			return text;
		}

		/// <summary>
		/// Replaces everything from position (0,0) to the last line and character with the new
		/// text. The string is copied into COM task memory because ReplaceLines takes a raw
		/// pointer, and that memory is freed right after the call.
		/// </summary>
		private void SetTextInTextLines(string text)
		{
			int lastLineIndex = 0;
			int charLastindex = 0;
			_textLines.GetLastLineIndex(out lastLineIndex, out charLastindex);
			IntPtr bufferIntPtr = Marshal.StringToCoTaskMemAuto(text);
			int textLength = text.Length;

			_textLines.ReplaceLines(0, 0, lastLineIndex, charLastindex, bufferIntPtr, textLength, null);
			Marshal.FreeCoTaskMem(bufferIntPtr);
		}

		private string GetTextOfTextLines()
		{
			int lastLineIndex = 0;
			_textLines.GetLineCount(out lastLineIndex);

			int lineLength = 0;
			_textLines.GetLengthOfLine(lastLineIndex - 1, out lineLength);

			string text = string.Empty;
			_textLines.GetLineText(0, 0, lastLineIndex - 1, lineLength, out text);

			return text;
		}

		/// <summary>
		/// Asks the shell whether the document may be edited; the result is true only when the call
		/// returns S_OK and the verdict is QER_EditOK.
		/// </summary>
		private bool IsFileEditable()
		{
			bool isFileEditable = false;
			if (!_isCheckingFileEditable)
			{
				try
				{
					_isCheckingFileEditable = true;

					//call QueryEdiFiles to query edit check out status
					IVsQueryEditQuerySave2 queryEdit = (IVsQueryEditQuerySave2) _serviceProvider.GetService(typeof(SVsQueryEditQuerySave));
					// Exactly one document is queried: the file this pane edits.
					string[] pszMkDocuments = new string[1];

					pszMkDocuments[0] = _filename;

					uint fEditVerdict;
					uint rgfMoreInfo;

					int result = queryEdit.QueryEditFiles(
						// Flags
						0,
						// Number of elements in the array
						pszMkDocuments.Length,
						// Files to be edited
						pszMkDocuments,
						// Reserved
						null,
						// Reserved
						null,
						// Result of the check out
						out fEditVerdict,
						// Additional result info
						out rgfMoreInfo
						);

					// QueryEditFiles returns S_OK and the QER_EditOK verdict
					if (result == VSConstants.S_OK && fEditVerdict == (uint) tagVSQueryEditResult.QER_EditOK)
					{
						isFileEditable = true;
					}
				}
				finally
				{
					_isCheckingFileEditable = false;
				}
			}
			return isFileEditable;
		}

		/// <summary>
		/// Needs _serviceProvider from SetSite and a non-null buffer; the cookie stored here is
		/// what UnregisterEvents later uses.
		/// </summary>
		private void RegisterEvents()
		{
			// Register the IVsTextLinesEvents to get the textChanged events.
			_textLines.AdviseTextLinesEvents(this, out _textLinesEventCookie);

			// Register the view as an indenpendent view of the text buffer.
			IVsTextManager textManager = (IVsTextManager) _serviceProvider.GetService(typeof(SVsTextManager));
			if (textManager != null)
			{
				textManager.RegisterIndependentView(this, _textLines);
			}
		}

		/// <summary>
		/// Reverses RegisterEvents in the same two steps, using the stored cookie and the same text
		/// manager lookup.
		/// </summary>
		private void UnregisterEvents()
		{
			// Unregister the IVsTextLinesEvents
			_textLines.UnadviseTextLinesEvents(_textLinesEventCookie);

			// Unregister the view as an indenpendent view of the text buffer.
			IVsTextManager textManager = (IVsTextManager) _serviceProvider.GetService(typeof(SVsTextManager));
			if (textManager != null)
			{
				textManager.UnregisterIndependentView(this, _textLines);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void Changed(object sender, EventArgs e)
		{
			try
			{
				if (IsFileEditable())
				{
					_isEditing = true;
					SetTextInTextLines(GetTextOfBuildFile());
					_isEditing = false;
				}
			}
			catch (Exception ex)
			{
				_isEditing = false;
				Utilities.ShowException(_serviceProvider, ex, true);
			}
		}

		/// <summary>
		/// Forwards the presenter's open request, with its path and view type, to the solution
		/// manager singleton.
		/// </summary>
		private void PresenterOpenFile(object sender, BuildFileViewEventArgs e)
		{
			SolutionManager.GetInstance().OpenFile(e.BuildFilePath, e.View);
		}

		#endregion Methods

		#region IVsWindowPane Members

		/// <summary>
		/// The build file is loaded here, not in the constructor, so it happens after SetSite. The
		/// size is computed as cx - x by cy - y; for example, x=10 and cx=400 give a width of 390.
		/// </summary>
		int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
		{
			InitializeBuildFile();
			RefreshView();
			// Parent the user control to the frame
			Win32Methods.SetParent(Handle, hwndParent);
			hwnd = Handle;
			Size = new System.Drawing.Size(cx - x, cy - y);

			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// Reports the current size, which is 300 by 300 from InitializeComponent until the pane is
		/// resized; an empty array is left untouched and still returns S_OK.
		/// </summary>
		int IVsWindowPane.GetDefaultSize(Microsoft.VisualStudio.OLE.Interop.SIZE[] pSize)
		{
			if (pSize.Length >= 1)
			{
				pSize[0].cx = Size.Width;
				pSize[0].cy = Size.Height;
			}

			return ErrorConstants.S_OK;
		}

		int IVsWindowPane.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			_serviceProvider = new ServiceProvider(psp);
			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// Disposing detaches the buffer events and the independent-view registration through
		/// Dispose.
		/// </summary>
		int IVsWindowPane.ClosePane()
		{
			Dispose(true);
			return ErrorConstants.S_OK;
		}

		int IVsWindowPane.TranslateAccelerator(Microsoft.VisualStudio.OLE.Interop.MSG[] lpmsg)
		{
			// To get the key binding accelerators of the IDE to still work,
			// we need to force the message to the parent window.
			return ErrorConstants.S_FALSE;
		}

		/// <summary>
		/// No view state is written or read; both calls only report success.
		/// </summary>
		int IVsWindowPane.SaveViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
		{
			return ErrorConstants.S_OK;
		}

		int IVsWindowPane.LoadViewState(Microsoft.VisualStudio.OLE.Interop.IStream pStream)
		{
			return ErrorConstants.S_OK;
		}

		#endregion IVsWindowPane Members

		#region IVsTextLinesEvents Members

		/// <summary>
		/// Attribute changes do not alter the text, so the build file is not reparsed.
		/// </summary>
		void IVsTextLinesEvents.OnChangeLineAttributes(int iFirstLine, int iLastLine)
		{
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		void IVsTextLinesEvents.OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
		{
			try
			{
				if (!_isEditing)
				{
					BuildFileDefinition definition = _buildFile.Definition;
					SetTextInBuildFile(GetTextOfTextLines());
					definition.Changed -= Changed;
					_buildFile.Definition.Changed += Changed;
					RefreshView();
				}
			}
			catch (Exception ex)
			{
				Utilities.ShowException(_serviceProvider, ex, true);
			}
		}

		#endregion IVsTextLinesEvents Members

		#region IVsDeferredDocView Members

		/// <summary>
		/// Returns the editor factory id as this view's command UI GUID.
		/// </summary>
		int IVsDeferredDocView.get_CmdUIGuid(out Guid pGuidCmdId)
		{
			pGuidCmdId = Guids.BuildFileEditorFactoryIdGuid;
			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// The pane itself is the document view, so its own IUnknown is returned.
		/// </summary>
		int IVsDeferredDocView.get_DocView(out IntPtr ppUnkDocView)
		{
			ppUnkDocView = Marshal.GetIUnknownForObject(this);
			return ErrorConstants.S_OK;
		}

		#endregion IVsDeferredDocView Members

		#region IDisposable Implementation

		/// <summary>
		/// The null check on _textLines means only the first disposing call unregisters, and a pane
		/// created without a buffer skips unregistering.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _textLines != null)
			{
				UnregisterEvents();
				_textLines = null;
			}

			base.Dispose(disposing);
		}

		#endregion IDisposable Implementation

		/// <summary>
		/// Sets the 300 by 300 default that GetDefaultSize reports until CreatePaneWindow resizes
		/// the control.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BuildFileEditorPane
			// 
			this.Name = "BuildFileEditorPane";
			this.Size = new System.Drawing.Size(300, 300);
			this.ResumeLayout(false);

		}
	}
}
