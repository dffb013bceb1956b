/*
 * Part of the stand-in for Visual Studio: it plays the host's part so that AntEater's integration
 * runs without Visual Studio. It holds no AntEater logic.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.Shell.Interop;

namespace AntEater.VisualStudioStub
{
	/// <summary>
	/// Stands in for Visual Studio's global services: the solution over a folder, the project
	/// document tracker, the document opener and its running document table.
	/// </summary>
	public class StubServiceProvider : IServiceProvider
	{
		private Dictionary<Type, object> _services = new Dictionary<Type, object>();

		/// <summary>
		/// Serves a folder.
		/// </summary>
		public StubServiceProvider(string folder)
		{
			Solution = new StubSolution(folder);
			ProjectDocuments = new StubProjectDocuments();
			OpenDocument = new StubOpenDocument(folder);
			_services.Add(typeof(SVsSolution), Solution);
			_services.Add(typeof(SVsTrackProjectDocuments), ProjectDocuments);
			_services.Add(typeof(SVsUIShellOpenDocument), OpenDocument);
			_services.Add(typeof(IVsUIShellOpenDocument), OpenDocument);
			_services.Add(typeof(SVsRunningDocumentTable), new StubRunningDocumentTable());
			_services.Add(typeof(IVsRunningDocumentTable), _services[typeof(SVsRunningDocumentTable)]);
		}

		/// <summary>
		/// Gets the solution.
		/// </summary>
		public StubSolution Solution { get; private set; }

		/// <summary>
		/// Gets the project document tracker.
		/// </summary>
		public StubProjectDocuments ProjectDocuments { get; private set; }

		/// <summary>
		/// Gets the document opener.
		/// </summary>
		public StubOpenDocument OpenDocument { get; private set; }

		/// <summary>
		/// Gets a service, or <c>null</c> when the stand-in has none of that type.
		/// </summary>
		public object GetService(Type serviceType)
		{
			object service;
			return _services.TryGetValue(serviceType, out service) ? service : null;
		}
	}
}
