/*
 * Base contract for runtime services: context initialization, a reuse flag and shutdown state.
 */
using System;

namespace AntEater.Runtime.Services
{
	public interface IRuntimeService
	{
		Boolean IsReusable { get; }
		Boolean IsShutdown { get; }
		void Initialize(RuntimeServiceContext context);
		void Shutdown();
	}
}
