/*
 * Settings group for output 2 on the left pane, shown for output 2's parametrization and
 * monitoring docs. It reuses the base builder with output 2's function and mode parameters, so its
 * layout matches output 1's.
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
    public class InputOutput2SettingsGroupViewModel : InputOutputSettingsBase
    {
        public InputOutput2SettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.Settings;
        /// <summary>
        /// Index 3 puts it after both output 1 groups (1 and 2) and before output 2's startup group
        /// (4).
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutput2ParametrizationDocViewModel ||
                   doc is InputOutput2MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Function first, then mode, as the base method expects; an Output1 parameter used
            // here would make this group edit output 1.
            InitializeDeviceGroupComponentsWith(
                DeviceModel.GetParameter<Output2FunctionParameter>(),
                DeviceModel.GetParameter<Output2ModeParameter>());
        }
    }
}
