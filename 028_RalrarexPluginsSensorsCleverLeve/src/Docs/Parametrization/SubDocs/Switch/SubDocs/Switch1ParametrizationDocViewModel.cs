/*
 * First switch page of the switch parametrization tab; its content comes from
 * Ssc1DocViewModelBase, which receives the three services.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs
{
    public sealed class Switch1ParametrizationDocViewModel : Ssc1DocViewModelBase
    {
        public Switch1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        /// <summary>
        /// Matches on the host type alone, with no device-model check, so every
        /// SwitchParametrizationTabbedDocViewModel gets this page; a null item yields false.
        /// </summary>
        public override Boolean IsAssociatedWithItem(IAssociableItem item) => item is SwitchParametrizationTabbedDocViewModel;
    }
}
