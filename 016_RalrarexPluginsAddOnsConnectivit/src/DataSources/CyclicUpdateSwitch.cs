/*
 * Guards cyclic updates of one sensor variable through the sync engine and remembers each token it
 * hands out. Only those tokens can be stopped, and IsUpdating stays true while any of them remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public class CyclicUpdateSwitch : ICyclicUpdateSwitch
	{
		private readonly HashSet<IUpdateToken> _tokens = new HashSet<IUpdateToken>();
		private readonly IVariableSyncEngine _variableSyncEngine;
		private readonly ISensorVariable _sensorVariable;

		public CyclicUpdateSwitch(IVariableSyncEngine variableSyncEngine, ISensorVariable sensorVariable)
		{
			_variableSyncEngine = variableSyncEngine ?? throw new ArgumentNullException(nameof(variableSyncEngine));
			_sensorVariable = sensorVariable ?? throw new ArgumentNullException(nameof(sensorVariable));
		}

		/// <summary>
		/// True only for a non-writable variable; for a writable one, StartCyclicUpdate returns
		/// null and starts nothing.
		/// </summary>
		public bool CanDoCyclicUpdate => _sensorVariable?.IsWritable == false;

		public bool IsUpdating => _tokens.Any();

		public IUpdateToken StartCyclicUpdate(TimeSpan cyclicUpdateTime)
		{
			if (!CanDoCyclicUpdate)
			{
				return null;
			}

			var token = _variableSyncEngine.StartCyclicUpdate(_sensorVariable, cyclicUpdateTime);
			_tokens.Add(token);
			return token;
		}

		public void StopCyclicUpdate(IUpdateToken token)
		{
			// Tokens this instance did not start, or has already stopped, are ignored, so stopping
			// the same token twice does nothing the second time.
			if (!_tokens.Contains(token))
			{
				return;
			}

			_variableSyncEngine.StopCyclicUpdate(token);
			_tokens.Remove(token);
		}
	}
}
