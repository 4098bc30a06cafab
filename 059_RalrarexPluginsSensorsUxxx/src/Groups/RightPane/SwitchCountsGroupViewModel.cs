/*
 * Lists one switch count row for each Ssc channel whose counter is active, and rebuilds that list
 * whenever a switch mode parameter changes. A counter is active when its switch mode is attached
 * and not 0. Ssc1 and Ssc2 are also active when the device has a count parameter but no mode
 * parameter. Initialization registers one shared change handler on every mode parameter present,
 * then builds the rows once. When no counter qualifies, a single text row saying all counters are
 * disabled takes their place.
 */
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.RightPane
{
    public class SwitchCountsGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Switch mode value treated as off; any other value, for example 1 or 2, counts as active.
        /// </summary>
        private const int OffState = 0;

        public SwitchCountsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <summary>
        /// Re-evaluated on every access, querying the device model each time. Yields null when no
        /// device model is set or the parameter is not attached.
        /// </summary>
        private IStateParameter Ssc1SwitchModeParameter => DeviceModel?.IsParameterAttached<Ssc1SwitchModeParameter>() == true
                ? DeviceModel.GetParameter<Ssc1SwitchModeParameter>()
                : null;

        private IStateParameter Ssc2SwitchModeParameter => DeviceModel?.IsParameterAttached<Ssc2SwitchModeParameter>() == true
                ? DeviceModel.GetParameter<Ssc2SwitchModeParameter>()
                : null;

        private IStateParameter Ssc4SwitchModeParameter => DeviceModel?.GetParameter<Ssc4SwitchModeParameter>();

        private bool Ssc1CountIsActive => SwitchCounter1IsActive();

        private bool Ssc2CountIsActive => SwitchCounter2IsActive();

        /// <summary>
        /// Ssc4 has no fallback for a missing mode parameter: without one, its counter is never
        /// shown.
        /// </summary>
        private bool Ssc4CountIsActive => Ssc4SwitchModeParameter != null && Ssc4SwitchModeParameter.Value != OffState;

        public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.SwitchCounts;

        public override int SortingIndex => 2;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                doc is Ssc2DocViewModelBase ||
                doc is Ssc4DocViewModelBase ||
                doc is DataAcquisitionDocViewModelBase ||
                doc is InputOutputDocViewModelBase ||
                doc is LocalUserInterfaceDocViewModelBase ||
                doc is SaveAndRestoreParametersDocViewModel ||
                doc is Docs.CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Attach to Ssc Switch mode parameter state changes

            if (Ssc1SwitchModeParameter != null)
            {
                // All three mode parameters share one handler, because any mode change calls for
                // the same full rebuild.
                AddToObservedParameters(Ssc1SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
            }

            if (Ssc2SwitchModeParameter != null)
            {
                AddToObservedParameters(Ssc2SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
            }

            if (Ssc4SwitchModeParameter != null)
            {
                AddToObservedParameters(Ssc4SwitchModeParameter, SscSwitchModeParameter_ValueChanged);
            }

            // Builds the initial rows from the current mode values. Without this call the group
            // stays empty until a mode changes.
            UpdateSscCountVms();
        }

        /// <summary>
        /// Example: a device with Ssc1SwitchCountParameter but no Ssc1SwitchModeParameter returns
        /// true at once. With a mode parameter of value 0 it returns false, and with value 1 it
        /// returns true.
        /// </summary>
        private bool SwitchCounter1IsActive()
        {
            // If device does not contain SSC 1 Switch mode, but it have SwitchCount - counter is always active
            if (!DeviceModel.IsParameterAttached<Ssc1SwitchModeParameter>() && DeviceModel.IsParameterAttached<Ssc1SwitchCountParameter>())
            {
                return true;
            }

            return Ssc1SwitchModeParameter != null && Ssc1SwitchModeParameter.Value != OffState;
        }

        private bool SwitchCounter2IsActive()
        {
            // If device does not contain Ssc 2 Switch mode, but it have SwitchCount - counter is always active
            if (!DeviceModel.IsParameterAttached<Ssc2SwitchModeParameter>() && DeviceModel.IsParameterAttached<Ssc2SwitchCountParameter>())
            {
                return true;
            }

            return Ssc2SwitchModeParameter != null && Ssc2SwitchModeParameter.Value != OffState;
        }

        private void SscSwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }

        private void UpdateSscCountVms()
        {
            // Clears the previous rows first, so repeated rebuilds do not stack duplicate rows and
            // the Any check below sees only the rows added in this pass.
            DisposeDeviceGroupContainersAndComponents();

            if (Ssc1CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Ssc1SwitchCountParameter>(), true));
            }

            if (Ssc2CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Ssc2SwitchCountParameter>(), true));
            }

            if (Ssc4CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<Ssc4SwitchCountParameter>(), true));
            }

            // If no SSCs are active - simple text block about disabled SSCs
            if (!DeviceGroupComponents.Any())
            {
                // Example: with Ssc1, Ssc2 and Ssc4 modes all at 0 and no mode-less count
                // parameters, the list is empty, so only this message row is added.
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel("All SSC switch counters are disabled."));
            }
        }
    }
}
