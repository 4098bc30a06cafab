/*
 * Offers toggle switches on the alternative pane for the O200 device's process data out signals. A
 * find-me switch is always added, and a transmitter switch is added only when the device model has
 * that signal attached. The group is placed at the bottom with sorting index 100, after the
 * states, switch counts and condition data groups, which use 1 to 3.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Plugins.Sensors.O200.Groups.RightPane
{
    public class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        public ProcessDataOutGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
        {
        }

        public override string DisplayName => GroupTitles.ProcessDataOut;

        public override bool IsOnBottom => true;

        public override bool IsOnAlternativePane => true;

        public override int SortingIndex => 100;

        public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
        {
            return doc is Ssc1DocViewModelBase ||
                doc is Ssc4DocViewModelBase ||
                doc is QualityDocViewModelBase ||
                doc is DataAcquisitionDocViewModelBase ||
                doc is InputOutputDocViewModelBase ||
                doc is LocalUserInterfaceDocViewModelBase ||
                doc is SaveAndRestoreParametersDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The find-me signal is fetched with no attachment check, unlike the transmitter
            // signal below.
            var findMeSignal = DeviceModel.GetSignal<IFindMeSignal>();
            AddComponent( new DeviceGroupTextAndToggleSwitchViewModel( "Find me", findMeSignal, false ) );
            // Models without a transmitter signal show only the find-me switch.
            if ( DeviceModel.IsSignalAttached<ITransmitterSignal>() )
            {
                var transmitterSignal = DeviceModel.GetSignal<ITransmitterSignal>();
                AddComponent( new DeviceGroupTextAndToggleSwitchViewModel( "Transmitter", transmitterSignal, true ) );
            }
        }
    }
}
