/*
 * Sets up the channel 2 variant of the Ssc document base. The constructor replaces the inherited
 * speed, position and binary chart keys with the Ssc2 keys. The overrides return the HogSsc2 state
 * parameter and the ISsc2 state signal, and both titles are Switch2.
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
    public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
    {
        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager) : base(
            deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
        {
            // These overwrite the ChartDocViewModelBase defaults, so selectors built later by
            // CreateChartSettingSelector read and save this channel's chart settings under the
            // Ssc2 keys.
            _speedChartKey = ChartKeys.Ssc2Speed;
            _positionChartKey = ChartKeys.Ssc2Position;
            _binaryChartKey = ChartKeys.Ssc2Binary;
        }

        public override string ShortDisplayName => DocTitles.Switch2;

        public override string DisplayName => DocTitles.Switch2;

        protected override IHogSscStateParameter GetSourceSelectionParameter()
        {
            return DeviceModel.GetParameter<HogSsc2StateParameter>();
        }

        protected override IStateSignal GetSscStateSignal()
        {
            return DeviceModel.GetSignal<ISsc2StateSignal>();
        }
    }
}
