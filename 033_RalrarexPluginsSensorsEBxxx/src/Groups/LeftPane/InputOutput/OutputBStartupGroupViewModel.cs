/*
 * Supplies the shared output startup view with output B's data. The base class receives the
 * startup hold time, hold state and test time parameters, obtained from the device model through
 * the Output2 interfaces. The group is associated only with output B's parametrization and
 * monitoring documents. The constructor has no logic of its own and forwards both injected
 * services. Each overridden property is expression-bodied, so every read issues a fresh
 * GetParameter call against the current DeviceModel.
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
    /// The OutputB startup group view model.
    /// </summary>
    [XamlResourcePath(
        @"/uv.Ralrarex.Plugin.EBxxx;component/Groups/LeftPane/InputOutput/OutputStartupGroupView.xaml")]
    public class OutputBStartupGroupViewModel : OutputStartupGroupViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputBStartupGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="helpTipServiceAllocator">The help tip service allocator.</param>
        public OutputBStartupGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) :
            base(deviceModelManager, helpTipServiceAllocator)
        {
        }


        /// <inheritdoc />
        protected override IOutputStartupHoldTimeParameter StartupHoldTimeParameter
            => DeviceModel.GetParameter<IOutput2StartupHoldTimeParameter>();

        /// <inheritdoc />
        protected override IOutputStartupHoldStateParameter StartupHoldStateParameter
            => DeviceModel.GetParameter<IOutput2StartupHoldStateParameter>();

        /// <inheritdoc />
        protected override IOutputStartupTestTimeParameter StartupTestTimeParameter
            => DeviceModel.GetParameter<IOutput2StartupTestTimeParameter>();

        /// <inheritdoc cref="IDocGroupViewModel" />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The decision rests on the runtime type of doc alone, and item is ignored. A null or
            // unrelated document returns false, so the group is not associated with output A's
            // documents or any others.
            return doc is OutputBParametrizationDocViewModel || doc is OutputBMonitoringDocViewModel;
        }
    }
}
