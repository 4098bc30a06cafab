/*
 * Mirrors the output A settings group for output B. It uses the same shared settings view, but it
 * requests the function and mode parameters from the device model under the Output2 interfaces.
 * The group is associated only with output B's parametrization and monitoring documents. The
 * constructor just forwards the device model manager and help tip service allocator to the base.
 * Because both properties are expression-bodied, each access repeats the GetParameter lookup.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput
{
    /// <summary>
    /// The OutputB settings group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/InputOutput/OutputSettingsGroupView.xaml")]
    public class OutputBSettingsGroupViewModel : OutputSettingsGroupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputBSettingsGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public OutputBSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc />
        protected override IOutputFunctionParameter FunctionParameter
            => DeviceModel.GetParameter<IOutput2FunctionParameter>();

        /// <inheritdoc />
        protected override IOutputModeParameter ModeParameter => DeviceModel.GetParameter<IOutput2ModeParameter>();

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // Only the type of doc counts, and item is not examined. A null doc yields false
            // because both is-tests fail.
            return doc is OutputBParametrizationDocViewModel || doc is OutputBMonitoringDocViewModel;
        }
    }
}
