/*
 * Turns Visual Studio solution callbacks into four .NET events. Project load and unload are
 * reported as ProjectOpened and ProjectClosed, the same as project open and close. Every callback
 * returns S_OK whether or not a handler is attached, and the query callbacks never set pfCancel,
 * so this listener never vetoes a close or an unload.
 */
using System;

using AntEater.Runtime;

using Microsoft.VisualStudio.Shell.Interop;

using Marshal=System.Runtime.InteropServices.Marshal;

namespace AntEater.Integration
{
	internal class SolutionListener : IVsSolutionEvents
	{
		public event EventHandler<EventArgs> SolutionOpened;
		public event EventHandler<EventArgs> SolutionClosed;
		public event EventHandler<EventArgs> ProjectOpened;
		public event EventHandler<EventArgs> ProjectClosed;

		#region IVsSolutionEvents Members

		/// <summary>
		/// The null check avoids raising an event that has no subscribers; fNewSolution is not
		/// passed on, so handlers cannot tell new solutions from opened ones.
		/// </summary>
		int IVsSolutionEvents.OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
		{
			if (SolutionOpened != null)
			{
				SolutionOpened(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		int IVsSolutionEvents.OnAfterCloseSolution(object pUnkReserved)
		{
			if (SolutionClosed != null)
			{
				SolutionClosed(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		int IVsSolutionEvents.OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
		{
			if (ProjectOpened != null)
			{
				ProjectOpened(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// Raised before the project closes, so handlers can still see it.
		/// </summary>
		int IVsSolutionEvents.OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
		{
			if (ProjectClosed != null)
			{
				ProjectClosed(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// A reload is reported through ProjectOpened, so subscribers handle it like a normal
		/// project open.
		/// </summary>
		int IVsSolutionEvents.OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
		{
			if (ProjectOpened != null)
			{
				ProjectOpened(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		int IVsSolutionEvents.OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
		{
			if (ProjectClosed != null)
			{
				ProjectClosed(this, new EventArgs());

				return ErrorConstants.S_OK;
			}

			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// Nothing is done before a solution closes; only the after-close callback raises
		/// SolutionClosed.
		/// </summary>
		int IVsSolutionEvents.OnBeforeCloseSolution(object pUnkReserved)
		{
			return ErrorConstants.S_OK;
		}

		/// <summary>
		/// The query callbacks return S_OK and leave pfCancel as given, so closes and unloads are
		/// never blocked.
		/// </summary>
		int IVsSolutionEvents.OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
		{
			return ErrorConstants.S_OK;
		}

		int IVsSolutionEvents.OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
		{
			return ErrorConstants.S_OK;
		}

		int IVsSolutionEvents.OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
		{
			return ErrorConstants.S_OK;
		}

		#endregion IVsSolutionEvents Members
	}
}
