/*
 * Sets up the channel 3 variant of the Ssc document base. Its constructor switches the inherited
 * chart keys to the Ssc3 ones. The overrides hand the base the HogSsc3 state parameter and the
 * ISsc3 state signal, and Switch3 is used as both short and full title.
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
    public abstract class Ssc3DocViewModelBase : SscDocViewModelBase
    {
        protected Ssc3DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager) : base(
            deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
        {
            // These replace the defaults set in ChartDocViewModelBase, so chart settings selectors
            // created later by CreateChartSettingSelector use the Ssc3 keys for this channel's
            // saved settings.
            _speedChartKey = ChartKeys.Ssc3Speed;
            _positionChartKey = ChartKeys.Ssc3Position;
            _binaryChartKey = ChartKeys.Ssc3Binary;
        }

        public override string ShortDisplayName => DocTitles.Switch3;

        public override string DisplayName => DocTitles.Switch3;

        protected override IHogSscStateParameter GetSourceSelectionParameter()
        {
            return DeviceModel.GetParameter<HogSsc3StateParameter>();
        }

        protected override IStateSignal GetSscStateSignal()
        {
            return DeviceModel.GetSignal<ISsc3StateSignal>();
        }
    }
}
