/*
 * Sets up the channel 1 variant of the Ssc document base. The constructor swaps the inherited
 * chart keys for the Ssc1 keys. The overrides supply the HogSsc1 state parameter and the ISsc1
 * state signal, and the document title is Switch1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases
{
    public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
    {
        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager) : base(
            deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
        {
            // These assignments replace the defaults from ChartDocViewModelBase, so any selector
            // built afterwards by CreateChartSettingSelector stores this channel's chart settings
            // under the Ssc1 keys.
            _speedChartKey = ChartKeys.Ssc1Speed;
            _positionChartKey = ChartKeys.Ssc1Position;
            _binaryChartKey = ChartKeys.Ssc1Binary;
        }

        public override string ShortDisplayName => DocTitles.Switch1;

        public override string DisplayName => DocTitles.Switch1;

        protected override IHogSscStateParameter GetSourceSelectionParameter()
        {
            return DeviceModel.GetParameter<HogSsc1StateParameter>();
        }

        protected override IStateSignal GetSscStateSignal()
        {
            return DeviceModel.GetSignal<ISsc1StateSignal>();
        }
    }
}
