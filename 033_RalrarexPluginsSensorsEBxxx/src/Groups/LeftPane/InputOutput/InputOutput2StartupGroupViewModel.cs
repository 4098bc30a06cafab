/*
 * Startup group for output 2 on the left pane, tied to output 2's parametrization and monitoring
 * docs. It is filled from output 2's startup hold time, state and test time parameters through the
 * inherited builder.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;
using Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.InputOutput
{
    public class InputOutput2StartupGroupViewModel : InputOutputStartupBase
    {
        public InputOutput2StartupGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.Startup;
        /// <summary>
        /// Index 4 makes it the last of the four input/output groups.
        /// </summary>
        public override int SortingIndex => 4;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutput2ParametrizationDocViewModel ||
                   doc is InputOutput2MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Output2StartupStateParameter reads sub-index 12 of the same startup-settings
            // variable that output 1's state reads at sub-index 2, so only the parameter types
            // keep the two outputs apart.
            InitializeDeviceGroupComponentsWith(
                DeviceModel.GetParameter<Output2StartupHoldTimeParameter>(),
                DeviceModel.GetParameter<Output2StartupStateParameter>(),
                DeviceModel.GetParameter<Output2StartupTestTimeParameter>());
        }
    }
}
