/*
 * Builds the "Overall" group, which is shown only in condition monitoring docs and sorts first
 * with index 0. It holds one button that resets the device's statistical data. Pressing the button
 * opens a yes/no confirmation dialog through the window manager. Only after confirmation does the
 * group send the condition data reset command to the device model.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.ConditionMonitoring
{
    public class OverallGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>
    {
        private readonly IWindowManager _windowManager;

        public OverallGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.Overall;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupButtonViewModel("Reset statistics", ResetStatisticsData, null));
        }

        /// <summary>
        /// Each await returns control to the caller, so the UI stays responsive while the dialog is
        /// open and while the command is sent.
        /// </summary>
        private async Task ResetStatisticsData()
        {
            var model = new DialogViewModel(
                "Attention",
                "Are you sure that you want to reset the statistical data?",
                DialogSize.Small,
                DefaultButtons.YesAndNo);

            var dialogResult = await _windowManager.ShowSelfClosingDialogAsync(this, model);

            // The explicit comparison with true means any other dialog result leaves the
            // statistics untouched and sends nothing.
            if (dialogResult == true)
            {
                await DeviceModel.GetCommand<ConditionDataResetCommand>().SendCommandAsync();
            }
        }
    }
}
