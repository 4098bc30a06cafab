/*
 * Contract for handing out and releasing client wrappers, with both synchronous and asynchronous
 * disposal.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero
{
	public interface IServerCoordinator : IAsyncDisposable, IDisposable
	{
		IClientWrapper GetClient();
		void ReleaseClient(IClientWrapper client);
	}
}
