/*
 * Builds a bottom-placed group on the alternative pane with toggle switches bound to device
 * signals. The Oscillator switch is added for every model, and the Find me switch for every model
 * except SelrivanDeviceModel2005. The group shows for the same nine doc types as the other
 * right-pane groups in this namespace.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.RightPane
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Caliburn.Micro;
    using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

    public class ProcessDataOutGroupViewModel
         : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        #region Ctors
        public ProcessDataOutGroupViewModel(IDeviceModelManager deviceModelManager)
             : base(deviceModelManager)
        {
        }
        #endregion

        #region Public properties
        public override string DisplayName =>
            GroupTitles.ProcessDataOut;

        public override bool IsOnBottom =>
            true;

        public override bool IsOnAlternativePane =>
            true;
        /// <summary>
        /// 100 is far above the 1 to 3 used by the States, SwitchCounts and ConditionData groups.
        /// </summary>
        public override int SortingIndex =>
            100;
        #endregion

        #region Public methods
        /// <summary>
        /// Same nine-type check as the other groups here; item is unused and a null doc gives
        /// false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is Ssc1DocViewModelBase
            || doc is Ssc2DocViewModelBase
            || doc is Ssc3DocViewModelBase
            || doc is Ssc4DocViewModelBase
            || doc is DataAcquisitionDocViewModelBase
            || doc is InputOutputDocViewModelBase
            || doc is LocalUserInterfaceDocViewModelBase
            || doc is SaveAndRestoreParametersDocViewModel
            || doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {

            // Both signals are fetched before the model check, so the Find me signal is looked up
            // even on a 2005 model where it is never shown.
            var findMeSignal = DeviceModel.GetSignal<IFindMeSignal>();
            var disableOscillatorSignal = DeviceModel.GetSignal<IDisableOscillatorSignal>();

            // The is test also matches any subclass of SelrivanDeviceModel2005, which would lose
            // the Find me switch as well.
            if (!(DeviceModel is SelrivanDeviceModel2005))
            {
                // The third constructor argument is false here and true for the Oscillator switch;
                // the two switches differ only in label, signal and this flag.
                AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                    new DeviceGroupTextAndToggleSwitchViewModel("Find me", findMeSignal, false));
            }

            // Added for every model, after Find me when that switch is present.
            AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                new DeviceGroupTextAndToggleSwitchViewModel("Oscillator", disableOscillatorSignal, true));
        }
        #endregion
    }
}
