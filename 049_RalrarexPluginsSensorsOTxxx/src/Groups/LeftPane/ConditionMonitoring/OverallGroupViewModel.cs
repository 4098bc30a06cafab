/*
 * Provides the "Overall" group on the condition monitoring document. For OT700 devices it adds one
 * button that, after a Yes/No confirmation dialog, sends the condition-data reset command to the
 * device. For other models the group gets no components.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Plugins.Sensors.OTxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.ConditionMonitoring
{
    public class OverallGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        private readonly IWindowManager _windowManager;

        public OverallGroupViewModel(IDeviceModelManager deviceModelManager, 
            IWindowManager windowManager) :
            base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.Overall;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (!(DeviceModel is OT700DeviceModelBase))
            {
                return;
            }

            AddComponent(new DeviceGroupButtonViewModel("Reset statistics", ResetStatisticsData));
        }

        private async Task ResetStatisticsData()
        {
            var dialogViewModel = new DialogViewModel("Attention", "Are you sure that you want to reset the statistical data?", size: DialogSize.Small, defaultButtons: DefaultButtons.YesAndNo);
            // Awaiting the dialog means no command is sent until the dialog has closed.
            var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);
            // The dialog result is a nullable bool, and only an explicit true sends the reset, so
            // a null or false result leaves the statistics untouched.
            if (result.HasValue && result.Value)
            {
                // GetCommand is called without a HasCommand check; the OT700 guard in
                // InitializeDeviceGroupComponents is what keeps this button off other models.
                await DeviceModel.GetCommand<ConditionDataResetCommand>().SendCommandAsync();
            }
        }
    }
}
