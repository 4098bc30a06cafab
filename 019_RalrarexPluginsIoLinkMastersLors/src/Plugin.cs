/*
 * Registers the plugin's single name constant, which is also checked as the master name across the
 * plugin, with version 1.0 and no load or dispose work.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
	public class Plugin : IIoLinkMasterPlugin
	{
		internal const string StaticPluginUniqueName = "USB-C IO-Link Master";

		public string PluginDisplayName => StaticPluginUniqueName;

		public string PluginUniqueName => StaticPluginUniqueName;

		public int PluginMajorVersion => 1;

		public int PluginMinorVersion => 0;

		public void Dispose()
		{
		}

		public void OnLoaded()
		{
		}
	}
}
