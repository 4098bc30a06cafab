using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.RightPane
{
    /// <summary>
    /// Right-pane group, placed at the bottom, with toggle switches for process-data output
    /// signals.
    /// </summary>
    public class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>
    {
        public ProcessDataOutGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        #region Overrides of DeviceGroupBaseViewModel

        /// <summary>
        ///   Returns the group title.
        /// </summary>
        /// <value>The group title.</value>
        public override string DisplayName => GroupTitles.ProcessDataOut;

        /// <summary>
        ///   Gets the sorting index set in common application settings
        /// </summary>
        /// <value>The sorting index.</value>
        public override int SortingIndex => 1;

        /// <summary>
        ///   Gets a value indicating the realization of group preferably in right or left pane.
        /// </summary>
        /// <value><c>true</c> if it should be on right pane; otherwise, <c>false</c>.</value>
        public override bool IsOnAlternativePane => true;

        /// <summary>
        ///   Gets a value indicating whether the group should be placed on bottom or top of it's pane.
        /// </summary>
        /// <value><c>true</c> if it must be placed on bottom; otherwise, <c>false</c>.</value>
        public override bool IsOnBottom => true;

        /// <summary>
        /// Same document set as the other right-pane groups, so all three appear together.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel || doc is CmDocViewModel;
        }

        /// <summary>
        /// Order of AddComponent calls sets the display order: "Find me" above "Laser".
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Signals are requested by type; the find-me signal is requested through its interface
            // and the laser state through its concrete PDO signal class.
            var findMeSignal = DeviceModel.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.IFindMeSignal>();
            var laserStateSignal = DeviceModel.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.LaserStatePdoSignal>();

            // Created with enabled set to false, so this switch cannot be toggled from this group.
            var findMeToggleSwitchViewModel = new DeviceGroupTextAndToggleSwitchViewModel("Find me", findMeSignal) { IsReadOnly = true };
            AddComponent(findMeToggleSwitchViewModel);

            // No enabled argument is passed here, so this switch takes the view model's default.
            var laserStatePdoToggleSwitchViewModel = new DeviceGroupTextAndToggleSwitchViewModel("Laser", laserStateSignal);
            AddComponent(laserStatePdoToggleSwitchViewModel);
        }

        #endregion
    }
}
