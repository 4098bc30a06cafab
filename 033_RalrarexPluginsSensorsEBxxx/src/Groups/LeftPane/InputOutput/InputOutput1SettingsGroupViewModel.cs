/*
 * Settings group for output 1 on the left pane. It shows for both the parametrization and
 * monitoring docs of output 1 and hands output 1's function and mode parameters to the shared
 * builder in the base class.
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
    public class InputOutput1SettingsGroupViewModel : InputOutputSettingsBase
    {
        public InputOutput1SettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, helpTipServiceAllocator)
        {
        }

        public override string DisplayName => GroupTitles.Settings;
        /// <summary>
        /// Sort order 1 places it ahead of output 1's startup group (2) and both output 2 groups (3
        /// and 4).
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutput1ParametrizationDocViewModel ||
                   doc is InputOutput1MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Parameter order must match the base method: function first, then mode.
            InitializeDeviceGroupComponentsWith(
                DeviceModel.GetParameter<Output1FunctionParameter>(),
                DeviceModel.GetParameter<Output1ModeParameter>());
        }
    }
}
