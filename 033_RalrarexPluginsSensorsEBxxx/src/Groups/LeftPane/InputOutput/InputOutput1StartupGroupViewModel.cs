/*
 * Startup group for output 1 on the left pane, shown with the same two output 1 docs as the
 * settings group. It is filled by passing output 1's startup hold time, state and test time
 * parameters to the inherited InitializeDeviceGroupComponentsWith.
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
    public class InputOutput1StartupGroupViewModel : InputOutputStartupBase
    {
        public InputOutput1StartupGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.Startup;
        /// <summary>
        /// Index 2 keeps it directly after output 1's settings group (1) and before the output 2
        /// groups.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutput1ParametrizationDocViewModel ||
                   doc is InputOutput1MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The three parameters go in hold time, state, test time order; they are passed by
            // position, so the order here must follow that method's signature.
            InitializeDeviceGroupComponentsWith(
                DeviceModel.GetParameter<Output1StartupHoldTimeParameter>(),
                DeviceModel.GetParameter<Output1StartupStateParameter>(),
                DeviceModel.GetParameter<Output1StartupTestTimeParameter>());
        }
    }
}
