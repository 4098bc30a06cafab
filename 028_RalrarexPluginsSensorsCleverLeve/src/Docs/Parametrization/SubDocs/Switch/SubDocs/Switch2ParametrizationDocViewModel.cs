/*
 * Second switch page of the switch parametrization tab; its content comes from
 * Ssc2DocViewModelBase, which receives the three services.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs
{
    public sealed class Switch2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        public Switch2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) 
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        /// <summary>
        /// Uses the same host-type-only test as the first switch page, so both pages appear
        /// together in every SwitchParametrizationTabbedDocViewModel.
        /// </summary>
        public override Boolean IsAssociatedWithItem(IAssociableItem item) => item is SwitchParametrizationTabbedDocViewModel;
    }
}
