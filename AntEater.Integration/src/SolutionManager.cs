/*
 * Finds build script files in the open solution, parses them and merges the results into the
 * runtime's solution model, and opens a chosen file in an editor. A single instance is created
 * through Initialize, and its constructor subscribes to solution events. Opening a solution
 * subscribes to project item events, and closing it removes that subscription again. Project load,
 * unload and item add, delete or rename events all run Refresh. Refresh walks the hierarchy,
 * parses each build file found, and updates the shared runtime solution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using AntEater.ComponentModel;
using AntEater.Runtime;
using AntEater.Runtime.Services;
using AntEater.Runtime.Services.Transformation;
using AntEater.Runtime.UI;

namespace AntEater.Integration
{
  internal class SolutionManager : IDisposable
  {
    /// <summary>
    /// Held in a plain static field rather than a readonly one because GetNestedHierarchy takes the
    /// interface id by ref, which needs an assignable variable.
    /// </summary>
    private static Guid hierarchyGuid = typeof(IVsHierarchy).GUID;

    private IServiceProvider _serviceProvider;
    private IAntEaterRuntime _runtime;
    /// <summary>
    /// Cookies returned by the Advise calls; the matching Unadvise calls need them to remove
    /// exactly these subscriptions.
    /// </summary>
    private uint _solutionEventCookie;
    private uint _documentEventCookie;

    private static SolutionManager _instance;
    /// <summary>
    /// Only the first call creates the instance. Later calls are ignored, even when they pass a
    /// different provider or runtime.
    /// </summary>
    public static void Initialize(IServiceProvider serviceProvider, IAntEaterRuntime runtime)
    {
      if (_instance == null)
      {
        _instance = new SolutionManager(serviceProvider, runtime);
      }
    }

    /// <summary>
    /// Returns null until Initialize has been called.
    /// </summary>
    public static SolutionManager GetInstance()
    {
      return _instance;
    }
    #region Constructors and Destructors
    private SolutionManager(IServiceProvider serviceProvider, IAntEaterRuntime runtime)
    {
      _serviceProvider = serviceProvider;
      _runtime = runtime;

      RegisterSolutionEvents();
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Returns true once the document is shown. It returns false if the open-document service is
    /// missing, if no project resolves the path, or if an InvalidCastException is raised while
    /// opening. Other exceptions propagate to the caller.
    /// </summary>
    public bool OpenFile(string buildFilepath, BuildFileViewType view)
    {
      bool result = false;

      IVsUIShellOpenDocument openDocument = _serviceProvider.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
      if (openDocument != null)
      {
        // A one-element array because SearchProjectsForRelativePath writes the resolved absolute
        // path into its first slot. If the slot stays empty, the file was not found.
        string[] realAbsPath = new string[] { String.Empty };
        openDocument.SearchProjectsForRelativePath(0, buildFilepath, realAbsPath);
        if (!String.IsNullOrEmpty(realAbsPath[0]))
        {
          Guid editorFactoryGuid;
          Guid editorGuid;
          switch (view)
          {
            case BuildFileViewType.Browser:
            case BuildFileViewType.Source:
              editorFactoryGuid = new Guid(Guids.XmlDesignerId);
              editorGuid = VSConstants.LOGVIEWID_Code;
              break;
            default:
              editorFactoryGuid = Guids.BuildFileEditorFactoryIdGuid;
              editorGuid = VSConstants.LOGVIEWID_Designer;
              break;
          }
          
          try
          {
            IVsUIHierarchy uiHierarchy;
            IVsWindowFrame windowFrame;
            uint itemId;
            
            
            // If the file is already open with this editor, its existing frame is brought forward,
            // so no second copy is opened.
            bool isOpen = VsShellUtilities.IsDocumentOpen(_serviceProvider, realAbsPath[0], editorGuid,
              out uiHierarchy, out itemId, out windowFrame);
            if (!isOpen)
            {
              VsShellUtilities.OpenDocumentWithSpecificEditor(_serviceProvider, realAbsPath[0], editorFactoryGuid,
                editorGuid);
            }
            else
            {
              windowFrame.Show();
            }
            result = true;
            
          }
          catch (InvalidCastException icex)
          {
            Utilities.ShowException(_serviceProvider, icex);
            result = false;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Runs in three passes. It collects build files from the solution, parses each one, and then
    /// merges the results into the runtime solution by file path.
    /// </summary>
    public void Refresh()
    {
      BuildFileCollection buildFiles = new BuildFileCollection();
      IVsSolution solution = (IVsSolution) _serviceProvider.GetService(typeof (SVsSolution));
      if (solution != null)
      {
        buildFiles.AddRange(RefreshProjects(solution));
        buildFiles.AddRange(RefreshItems((IVsHierarchy) solution, VSConstants.VSITEMID_ROOT, true, 0));
      }

      foreach (BuildFile buildFile in buildFiles)
      {
        IXmlToBuildElementTransformationService transformationService =
          _runtime.RuntimeServices.GetService(typeof (IXmlToBuildElementTransformationService)) as
          IXmlToBuildElementTransformationService;
        // FileShare.ReadWrite lets the file be read even while an editor holds it open for
        // writing. A file that is missing or locked keeps no definition and tells why in its
        // messages, and the other files are still read.
        try
        {
          using (Stream stream = File.Open(buildFile.BuildFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
          {
            XmlToBuildElementTransformationResult result = transformationService.Transform(stream, buildFile.BuildFilePath);
            buildFile.Definition = result.BuildFileDefinition;
            buildFile.Messages.AddRange(result.Errors);
          }
        }
        catch (IOException ex)
        {
          buildFile.Messages.Add(new Message(ex.Message, MessageType.Error, MessageCategory.Transformation));
        }
      }

      Solution currentSolution = _runtime.Solution;
      Project currentProject = _runtime.Solution.Project;
      foreach (BuildFile buildFile in buildFiles)
      {
        // A file already in the model keeps its entry and receives the new Definition and the
        // freshly parsed messages.
        if (currentSolution.BuildFiles.Contains(buildFile.BuildFilePath))
        {
          currentSolution.BuildFiles[buildFile.BuildFilePath].Definition = buildFile.Definition;
          currentSolution.BuildFiles[buildFile.BuildFilePath].Messages.Clear();
          currentSolution.BuildFiles[buildFile.BuildFilePath].Messages.AddRange(buildFile.Messages);
        }
        else
        {
          currentSolution.BuildFiles.Add(buildFile);
        }
      }

      // Iterates over a copy because removing from the collection while enumerating it directly
      // would invalidate the enumerator.
      foreach (BuildFile buildFile in new List<BuildFile>(currentProject.BuildFiles))
      {
        if (!buildFiles.Contains(buildFile.BuildFilePath))
        {
          currentProject.BuildFiles.Remove(buildFile);
        }
      }
    }

    /// <summary>
    /// Uses the usual two-call pattern. The first call passes a null array to get the count, and
    /// the second fills an array of that size. Unloaded projects are skipped.
    /// </summary>
    private BuildFileCollection RefreshProjects(IVsSolution solution)
    {
      BuildFileCollection buildFiles = new BuildFileCollection();

      uint cnt;
      solution.GetProjectFilesInSolution((uint)__VSGETPROJFILESFLAGS.GPFF_SKIPUNLOADEDPROJECTS, 0, null,
        out cnt);
      string[] projectFiles = new string[cnt];
      solution.GetProjectFilesInSolution((uint)__VSGETPROJFILESFLAGS.GPFF_SKIPUNLOADEDPROJECTS, 0, projectFiles,
        out cnt);
      for (int i = 0; i < projectFiles.Length; i++)
      {
        if (projectFiles[i] != null && _runtime.Options.BuildFileExtensions.IsBuildFile(projectFiles[i]))
        {
          buildFiles.Add(new BuildFile(projectFiles[i]));
        }
      }

      return buildFiles;
    }

    /// <summary>
    /// Recursive walk that returns every item whose canonical name is a build file. The level
    /// argument counts plain hierarchy nodes visited. The solution root therefore sits at level 1
    /// when isSolution is true, and only there is the walk limited to visible children.
    /// </summary>
    private BuildFileCollection RefreshItems(IVsHierarchy hierarchy, uint itemId, bool isSolution, int level)
    {
      BuildFileCollection buildFiles = new BuildFileCollection();

      IntPtr intPtr;
      uint newItemId;
      // A successful call with a non-zero pointer means this item hosts a nested hierarchy, such
      // as a project under the solution. The walk then continues inside that hierarchy from the
      // item id it reports.
      int hr = hierarchy.GetNestedHierarchy(itemId, ref hierarchyGuid, out intPtr, out newItemId);
      if (hr == VSConstants.S_OK && intPtr != IntPtr.Zero)
      {
        IVsHierarchy nestedHierarchy = Marshal.GetObjectForIUnknown(intPtr) as IVsHierarchy;
        // The object wrapper keeps its own reference, so the reference handed out by
        // GetNestedHierarchy is released here to keep the count balanced.
        Marshal.Release(intPtr);

        if (nestedHierarchy != null)
        {
          // Passes level unchanged and isSolution false, so nodes inside a nested project always
          // use the plain child and sibling properties.
          buildFiles.AddRange(RefreshItems(nestedHierarchy, newItemId, false, level));
        }
      }
      else
      {
        level++;

        string name;
        hierarchy.GetCanonicalName(itemId, out name);

        if (name != null && _runtime.Options.BuildFileExtensions.IsBuildFile(name))
        {
    
          object itemName;
          hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_Name, out itemName);
          buildFiles.Add(new BuildFile(name));
        }

        // Example: for the solution root, level becomes 1 and FirstVisibleChild is used. For any
        // deeper node, level is 2 or more and FirstChild is used.
        int getPropertyId = (isSolution && level == 1) ? (int)__VSHPROPID.VSHPROPID_FirstVisibleChild : (int)__VSHPROPID.VSHPROPID_FirstChild;
        object propertyValue;
        if (hierarchy.GetProperty(itemId, getPropertyId, out propertyValue) == VSConstants.S_OK)
        {
          uint childId = ConvertItemId(propertyValue);
          // The walk ends on VSITEMID_NIL, which equals uint.MaxValue. It also ends when
          // ConvertItemId gets a value of an unhandled type, because that returns NIL too.
          while (childId != VSConstants.VSITEMID_NIL)
          {
            buildFiles.AddRange(RefreshItems(hierarchy, childId, false, level));

            getPropertyId = (isSolution && level == 1)
              ?
              (int)__VSHPROPID.VSHPROPID_NextVisibleSibling
              : (int)__VSHPROPID.VSHPROPID_NextSibling;

            // A failed sibling lookup stops the walk over this node's children, but the build
            // files already collected are kept.
            if (hierarchy.GetProperty(childId, getPropertyId, out propertyValue) != VSConstants.S_OK)
            {
              break;
            }

            childId = ConvertItemId(propertyValue);
          }
        }
      }

      return buildFiles;
    }

    private void RegisterSolutionEvents()
    {
      IVsSolution solution = (IVsSolution) _serviceProvider.GetService(typeof (SVsSolution));
      if (solution != null)
      {
        // The listener is referenced only through the solution's subscription, which ends when
        // UnregisterSolutionEvents passes the stored cookie back.
        SolutionListener listener = new SolutionListener();
        listener.SolutionOpened += new EventHandler<EventArgs>(SolutionOpened);
        listener.SolutionClosed += new EventHandler<EventArgs>(SolutionClosed);
        listener.ProjectOpened += new EventHandler<EventArgs>(SolutionChanged);
        listener.ProjectClosed += new EventHandler<EventArgs>(SolutionChanged);
        solution.AdviseSolutionEvents(listener, out _solutionEventCookie);
      }
    }

    private void UnregisterSolutionEvents()
    {
      IVsSolution solution = (IVsSolution) _serviceProvider.GetService(typeof (SVsSolution));
      if (solution != null)
      {
        solution.UnadviseSolutionEvents(_solutionEventCookie);
      }
    }

    /// <summary>
    /// Called only from SolutionOpened, so item events are tracked just while a solution is open.
    /// </summary>
    private void RegisterProjectEvents()
    {
      IVsTrackProjectDocuments2 documentTracker =
        (IVsTrackProjectDocuments2) _serviceProvider.GetService(typeof (SVsTrackProjectDocuments));

      if (documentTracker != null)
      {
        ProjectListener listener = new ProjectListener();
        listener.ItemAdded += new EventHandler<EventArgs>(SolutionChanged);
        listener.ItemDeleted += new EventHandler<EventArgs>(SolutionChanged);
        listener.ItemRenamed += new EventHandler<EventArgs>(SolutionChanged);
        documentTracker.AdviseTrackProjectDocumentsEvents(listener, out _documentEventCookie);
      }
    }

    private void UnregisterProjectEvents()
    {
      IVsTrackProjectDocuments2 documentTracker =
        (IVsTrackProjectDocuments2) _serviceProvider.GetService(typeof (SVsTrackProjectDocuments));
      if (documentTracker != null)
      {
        documentTracker.UnadviseTrackProjectDocumentsEvents(_documentEventCookie);
      }
    }

    private void SolutionOpened(object sender, EventArgs e)
    {
      _runtime.Solution.Open();
      RegisterProjectEvents();
    }

    /// <summary>
    /// Item events are unsubscribed before the runtime solution is closed, so no item event can
    /// start a Refresh against a closed model.
    /// </summary>
    private void SolutionClosed(object sender, EventArgs e)
    {
      UnregisterProjectEvents();
      _runtime.Solution.Close();
    }

    private void SolutionChanged(object sender, EventArgs e)
    {
      Refresh();
    }

    /// <summary>
    /// Item ids come back boxed as different integer types, and each is cast to uint. For example,
    /// an int of -1 becomes 4294967295, which is uint.MaxValue and therefore NIL. A null or other
    /// type yields NIL.
    /// </summary>
    private static uint ConvertItemId(object itemId)
    {
      uint uintItemId = VSConstants.VSITEMID_NIL;
      if (itemId is int)
      {
        uintItemId = (uint) (int) itemId;
      }
      else if (itemId is uint)
      {
        uintItemId = (uint) itemId;
      }
      else if (itemId is short)
      {
        uintItemId = (uint) (short) itemId;
      }
      else if (itemId is ushort)
      {
        uintItemId = (uint) (ushort) itemId;
      }
      else if (itemId is long)
      {
        uintItemId = (uint) (long) itemId;
      }
      return uintItemId;
    }
    #endregion

    #region IDisposable Members
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path does work; there is no finalizer-only cleanup. Both subscriptions
    /// are removed using the stored cookies.
    /// </summary>
    protected void Dispose(bool disposing)
    {
      if (disposing)
      {
        UnregisterProjectEvents();
        UnregisterSolutionEvents();
      }
    }
    #endregion
  }
}
