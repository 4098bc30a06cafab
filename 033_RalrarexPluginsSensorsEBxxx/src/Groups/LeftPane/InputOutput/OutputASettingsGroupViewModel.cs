/*
 * Binds the shared output settings view to output A: the two overridden properties give the base
 * class the device model's Output1 function and mode parameters, and IsGroupAssociatedWith limits
 * the group to output A's parametrization and monitoring documents. The constructor only forwards
 * its two injected services to the base. Both properties are expression-bodied, so each read
 * performs a new GetParameter lookup on DeviceModel rather than returning a stored value.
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
    /// The OutputA settings group view model.
    /// </summary>
    [XamlResourcePath(@"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/InputOutput/OutputSettingsGroupView.xaml")]
    public class OutputASettingsGroupViewModel : OutputSettingsGroupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputASettingsGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public OutputASettingsGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        /// <inheritdoc />
        protected override IOutputFunctionParameter FunctionParameter
            => DeviceModel.GetParameter<IOutput1FunctionParameter>();

        /// <inheritdoc />
        protected override IOutputModeParameter ModeParameter => DeviceModel.GetParameter<IOutput1ModeParameter>();

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The item argument is ignored, and only the document's runtime type decides. A null
            // doc fails both type tests and yields false.
            return doc is OutputAParametrizationDocViewModel || doc is OutputAMonitoringDocViewModel;
        }
    }
}
