/*
 * Defines the parametrization document. It passes its device-model manager and chart-area factory
 * unchanged to the base class and adds only a sort index and a title. Unlike the monitoring
 * document, it is not group-aware and does not restrict device access.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices;

using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea;
using Autofac;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    public class ParametrizationDocViewModel
       : DocViewModelBase
    {

        public ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        { }

        /// <summary>
        /// Index 1 follows the monitoring document's index of 0.
        /// </summary>
        public override int SortingIndex => 1;

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Docs.DocTitles.Parametrization;

    }

}
