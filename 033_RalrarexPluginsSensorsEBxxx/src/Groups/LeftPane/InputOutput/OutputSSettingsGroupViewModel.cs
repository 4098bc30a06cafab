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
    /// The OutputS settings group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/InputOutput/OutputSettingsGroupView.xaml")]
    public class OutputSSettingsGroupViewModel : OutputSettingsGroupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputSSettingsGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public OutputSSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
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
        protected override IOutputFunctionParameter FunctionParameter
            => DeviceModel.GetParameter<IOutput1FunctionParameter>();

        /// <inheritdoc />
        protected override IOutputModeParameter ModeParameter => DeviceModel.GetParameter<IOutput1ModeParameter>();

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The group appears only with the Output S pages, which sit in the parent InputOutput
            // namespaces rather than the SubDocs ones. Function and mode are read from the same
            // Output1 parameters as Output A, so a change made in either group changes the same
            // values.
            return doc is OutputSParametrizationDocViewModel || doc is OutputSMonitoringDocViewModel;
        }
    }
}
