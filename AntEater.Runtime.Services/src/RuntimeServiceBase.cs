/*
 * Base for runtime services: Initialize stores the context, Shutdown marks the service as shut
 * down and then disposes it, and subclasses release their resources by overriding Dispose(bool).
 */
using System;

namespace AntEater.Runtime.Services {
	public abstract class RuntimeServiceBase : IRuntimeService, IDisposable {
		private RuntimeServiceContext _context;
		private bool _isReusable;
		private bool _isShutdown;

		protected RuntimeServiceBase() {
			_isReusable = true;
		}

		protected RuntimeServiceContext Context { get { return _context; } }

		public virtual bool IsReusable { get { return _isReusable; } }

		public bool IsShutdown { get { return _isShutdown; } }

		public virtual void Initialize(RuntimeServiceContext context) {
			_context = context;
		}

		public virtual void Shutdown() {
			// The flag is set before Dispose runs, so an override of Dispose(bool) already sees
			// IsShutdown as true.
			_isShutdown = true;
			Dispose();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {}
	}
}
