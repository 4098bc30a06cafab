/*
 * Sealed parametrization document with no behaviour of its own. Its constructor passes the device
 * model manager, chart area factory and help tip allocator straight to Ssc1DocViewModelBase.
 */
namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

public sealed class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
{
	public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
		: base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
	{
	}
}
