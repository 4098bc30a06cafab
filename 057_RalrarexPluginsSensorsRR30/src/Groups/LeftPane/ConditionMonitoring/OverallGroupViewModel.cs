/*
 * Builds the condition-monitoring "Overall" group, shown only for CmDocViewModel documents, with
 * two buttons. The store button is bound directly to the device model's StoreStatisticDataCommand.
 * The reset button is bound to ResetStatisticsData, which first asks for confirmation through the
 * injected window manager and sends ConditionDataResetCommand only after an explicit yes.
 */
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.RR30.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.ConditionMonitoring
{
    /// <inheritdoc />
    public class OverallGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        /// <summary>
        /// Used only by ResetStatisticsData to show the confirmation dialog before statistics are
        /// cleared.
        /// </summary>
        private readonly IWindowManager _windowManager;

        /// <inheritdoc />
        public OverallGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return GroupTitles.Overall; }
        }

        public override int SortingIndex
        {
            get { return 0; }
        }

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; the document type alone decides whether the group is
            // shown.
            return doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The store button gets the command object itself, while the reset button gets a
            // method, so the confirmation step runs before any command is sent.
            AddComponent(new DeviceGroupButtonViewModel("Store statistics", DeviceModel.GetCommand<StoreStatisticDataCommand>()));
            AddComponent(new DeviceGroupButtonViewModel("Reset statistics", ResetStatisticsData));
        }

        private async Task ResetStatisticsData()
        {
            var dialog = new DialogViewModel("Attention", "Are you sure that you want to reset the statistical data?", DialogSize.Small,
                DefaultButtons.YesAndNo);
            var dialogResult = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);

            // Comparing with true means only an explicit yes sends the reset; a no answer or any
            // other result leaves the statistics untouched.
            if (dialogResult == true)
            {
                await DeviceModel.GetCommand<ConditionDataResetCommand>().SendCommandAsync();
            }
        }
    }
}
