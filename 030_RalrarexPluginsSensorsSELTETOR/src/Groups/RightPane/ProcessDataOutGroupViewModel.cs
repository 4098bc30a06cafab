/*
 * Builds the right-pane group that puts four device signals behind toggle-switch rows, placed at
 * the bottom of the alternative pane. It is associated with the same eight document types as the
 * other right-pane groups. On initialization it fetches each signal from the device model by
 * interface type and wraps it in a text-and-toggle-switch row, passing false where the condition
 * data rows pass true.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.RightPane
{
    public class ProcessDataOutGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public ProcessDataOutGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ProcessDataOut;

        /// <summary>
        /// Together with IsOnAlternativePane this puts the group at the bottom of the alternative
        /// pane, and it is the only group in this folder that sets IsOnBottom.
        /// </summary>
        public override bool IsOnBottom { get; } = true;

        public override bool IsOnAlternativePane { get; } = true;

        /// <summary>
        /// 100 stays well clear of the indices 1 and 2 used by the states and condition data
        /// groups.
        /// </summary>
        public override int SortingIndex => 100;

        /// <summary>
        /// The same eight document types as the other two right-pane groups, so keep the three
        /// lists in step when a document type is added or removed.
        /// </summary>
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                   doc is Ssc2DocViewModelBase ||
                   doc is AnalogOutputDocViewModelBase ||
                   doc is SioDocViewModelBase ||
                   doc is SensorAdjustmentDocViewModelBase ||
                   doc is DataAcquisitionDocViewModelBase ||
                   doc is SaveAndRestoreParametersDocViewModel ||
                   doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Rows follow call order: sample-and-hold trigger, offset taring teach-in, memory
            // reset, then sensitivity teach-in. Each signal is fetched with GetSignal rather than
            // GetParameter.
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetSignal<ISampleAndHoldTriggerSignal>(), false));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetSignal<ITeachInOffsetTaringSignal>(), false));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetSignal<IMemoryResetSignal>(), false));
            AddComponent(new Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetSignal<ITeachInSensitivitySignal>(), false));
        }
    }
}
