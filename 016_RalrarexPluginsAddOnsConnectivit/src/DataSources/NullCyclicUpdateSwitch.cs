/*
 * A switch that never updates: it reports no capability or activity, starting returns null, and
 * stopping ignores the token.
 */
using System;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public class NullCyclicUpdateSwitch : ICyclicUpdateSwitch
	{
		public bool CanDoCyclicUpdate => false;

		public bool IsUpdating => false;

		IUpdateToken ICyclicUpdateSwitch.StartCyclicUpdate(TimeSpan cyclicUpdateTime) => null;

		public void StopCyclicUpdate(IUpdateToken token)
		{
		}
	}
}
