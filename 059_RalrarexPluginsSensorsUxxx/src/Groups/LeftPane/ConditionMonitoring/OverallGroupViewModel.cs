/*
 * Provides the Overall group for the condition monitoring document, holding one button that resets
 * the device's statistical data. Clicking it runs ResetStatisticsData, which asks for Yes/No
 * confirmation through the injected window manager. Only on a Yes does it send the condition-data
 * reset command to the current device model.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.ConditionMonitoring
{
    public class OverallGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        private readonly IWindowManager _windowManager;

        public OverallGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IWindowManager      windowManager)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.Overall;
        public override int    SortingIndex => 0;

        /// <summary>
        /// Association depends only on the document type, and the item argument is not inspected.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(
                new DeviceGroupButtonViewModel(
                    "Reset statistics",
                    ResetStatisticsData));
        }

        /// <summary>
        /// The dialog result is a nullable bool, so only an explicit true sends the command. Both
        /// false and null return without doing anything.
        /// </summary>
        private async Task ResetStatisticsData()
        {
            var dialog = new DialogViewModel(
                "Attention",
                "Are you sure that you want to reset the statistical data?",
                defaultButtons: DefaultButtons.YesAndNo);
            var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
            if (result == true)
            {
                // The command is looked up on the device model at click time, so it goes to
                // whichever device model the base holds at that moment.
                await DeviceModel.GetCommand<ConditionDataResetCommand>()
                                 .SendCommandAsync();
            }
        }
    }
}
