/*
 * Builds a right-pane group placed at the bottom of the alternative pane. It offers two toggle
 * switches bound to the find-me signal and the laser-state signal from the device model. It is
 * shown for the same seven document types as the other right-pane groups.
 */
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.RightPane
{
    public class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        public ProcessDataOutGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ProcessDataOut;

        public override bool IsOnBottom => true;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// With value 100 this group sorts after States at 1 and ConditionData at 3.
        /// </summary>
        public override int SortingIndex => 100;

        /// <summary>
        /// Decided by document type alone, with item unused; the list matches the ConditionData and
        /// States groups.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SscDocViewModelBase
                   || doc is QualityDocViewModelBase
                   || doc is DataAcquisitionDocViewModelBase
                   || doc is InputOutputDocViewModelBase
                   || doc is LocalUserInterfaceDocViewModelBase
                   || doc is SaveAndRestoreParametersDocViewModel
                   || doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Signals are fetched once at initialization and handed to the switches, which bind to
            // them.
            var findMeSignal = DeviceModel.GetSignal<IFindMeSignal>();

            AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel("Find me", findMeSignal,
                    false));

            // Built like the find-me switch; only the label, signal and last constructor argument
            // differ.
            var laserStateSignal = DeviceModel.GetSignal<ILaserStateSignal>();

            AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel("Laser on/off", laserStateSignal,
                    true));
        }
    }
}
