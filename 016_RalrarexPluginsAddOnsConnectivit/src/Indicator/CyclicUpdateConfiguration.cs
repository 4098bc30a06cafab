/*
 * Keeps a cyclic-update subscription in step with the CyclicUpdate flag stored in the shared
 * configuration data. While the flag is true it holds one token from the switch, requested with a
 * one-second interval. When the flag turns false, or the object is disposed, it hands that token
 * back and clears it. The constructor applies the stored flag at once, so a loaded configuration
 * with the flag set starts updating immediately.
 */
using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

public class CyclicUpdateConfiguration : PropertyChangedBase, ICyclicUpdateConfiguration, IDisposable
{
	private static readonly TimeSpan DefaultCyclicUpdateTime = TimeSpan.FromSeconds(1.0);

	private readonly ICyclicUpdateSwitch _cyclicUpdateSwitch;

	private readonly IoddParameterIndicatorConfigurationData _data;

	private IUpdateToken _cyclicUpdateToken;

	public bool CyclicUpdate
	{
		get
		{
			return _data.CyclicUpdate;
		}
		set
		{
			// Set writes straight into the data object's field, so the change is persisted; only
			// an actual change starts or stops updating.
			if (Set(ref _data.CyclicUpdate, value, "CyclicUpdate"))
			{
				StartOrStopCyclicUpdating();
			}
		}
	}

	public CyclicUpdateConfiguration(IoddParameterIndicatorConfigurationData data, ICyclicUpdateSwitch cyclicUpdateSwitch)
	{
		_data = data;
		_cyclicUpdateSwitch = cyclicUpdateSwitch;
		StartOrStopCyclicUpdating();
	}

	private void StartCyclicUpdating()
	{
		// The null check means a second start request reuses the existing token instead of
		// requesting another one.
		if (_cyclicUpdateToken == null)
		{
			_cyclicUpdateToken = _cyclicUpdateSwitch.StartCyclicUpdate(DefaultCyclicUpdateTime);
		}
	}

	private void StopCyclicUpdating()
	{
		if (_cyclicUpdateToken != null)
		{
			_cyclicUpdateSwitch.StopCyclicUpdate(_cyclicUpdateToken);
			_cyclicUpdateToken = null;
		}
	}

	private void StartOrStopCyclicUpdating()
	{
		if (CyclicUpdate)
		{
			StartCyclicUpdating();
		}
		else
		{
			StopCyclicUpdating();
		}
	}

	public void Dispose()
	{
		StopCyclicUpdating();
	}
}
