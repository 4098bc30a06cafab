using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput;
using Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput
{
    /// <summary>
    /// The OutputS startup group view model.
    /// </summary>
    [XamlResourcePath(
        @"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/InputOutput/OutputStartupGroupView.xaml")]
    public class OutputSStartupGroupViewModel : OutputStartupGroupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputSStartupGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public OutputSStartupGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
            /*
             * Attention.
             * Output S is an additional output on an EB53x device.
             * Therefore, this view model is used in  
             * OutputSParametrizationDocViewModel
             * and
             * OutputSMonitoringDocViewModel
             */
        }

        /// <inheritdoc />
        protected override IOutputStartupHoldTimeParameter StartupHoldTimeParameter
            => DeviceModel.GetParameter<IOutput1StartupHoldTimeParameter>();

        /// <inheritdoc />
        protected override IOutputStartupHoldStateParameter StartupHoldStateParameter
            => DeviceModel.GetParameter<IOutput1StartupHoldStateParameter>();

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The group appears only with the Output S pages. Hold time and hold state are read
            // from the Output1 startup parameters that Output A also uses. Only these two are
            // overridden here, unlike in the Output A and B startup groups.
            return doc is OutputSParametrizationDocViewModel || doc is OutputSMonitoringDocViewModel;
        }
    }
}
