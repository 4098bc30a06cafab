/*
 * Monitoring doc for output A that binds the shared SSC state charts to the Output1 function and
 * mode parameters and sets IsMonitoringDoc. As a group-aware doc it switches device access
 * restriction on for groups attached to it and off again when they are detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput1MonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public InputOutput1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
            DisplayName = DocTitles.OutputA;
        }

        protected override string ChartPrefix => DocTitles.OutputA;

        /// <summary>
        /// Both parameters resolve through DeviceModel?.; with no device model they are null, and
        /// the base class then shows no charts and subscribes to nothing.
        /// </summary>
        protected override OutputFunctionParameterBase OutputFunctionParameter => DeviceModel?.GetParameter<Output1FunctionParameter>();

        protected override OutputModeParameterBase OutputModeParameter => DeviceModel?.GetParameter<Output1ModeParameter>();

        /// <summary>
        /// Null instances are ignored; otherwise access is restricted while the group is attached
        /// to this doc.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        /// <summary>
        /// Undoes Attach by lifting the restriction.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }

        /// <summary>
        /// Places this doc only under the monitoring InputOutput tab.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is InputOutputMonitoringTabbedDocViewModel;
        }
    }
}
