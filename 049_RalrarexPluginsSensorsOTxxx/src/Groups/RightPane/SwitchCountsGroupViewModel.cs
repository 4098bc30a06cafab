/*
 * Shows the switch counters of switching signal channels 1, 2 and 4 on the alternative pane,
 * alongside many OTxxx documents. At initialization the three switch mode parameters are fetched,
 * stored in fields and observed. Initialization and any later change to one of these modes rebuild
 * the component list from scratch. A counter is shown only while its channel's switch mode
 * parameter exists and is not the off state, and a text-only notice takes its place when no
 * channel qualifies.
 */
using System.Linq;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.RightPane
{
    public class SwitchCountsGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        /// Switch mode value meaning the channel is off; any other value counts as active.
        /// </summary>
        private const int OffState = 0;

        private ISsc1SwitchModeParameter _ssc1SwitchModeParameter;
        private ISsc2SwitchModeParameter _ssc2SwitchModeParameter;
        private ISsc4SwitchModeParameter _ssc4SwitchModeParameter;

        #region Properties

        /// <summary>
        /// A missing switch mode parameter counts as inactive, so that channel's counter is not
        /// shown.
        /// </summary>
        private bool Ssc1CountIsActive => _ssc1SwitchModeParameter != null &&
                                          _ssc1SwitchModeParameter.Value != OffState;

        private bool Ssc2CountIsActive => _ssc2SwitchModeParameter != null &&
                                          _ssc2SwitchModeParameter.Value != OffState;

        private bool Ssc4CountIsActive => _ssc4SwitchModeParameter != null &&
                                          _ssc4SwitchModeParameter.Value != OffState;
        #endregion

        #region Method Definitions

        public SwitchCountsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        #region DeviceGroupBaseVm

        public override string DisplayName => GroupTitles.SwitchCounts;

        public override int SortingIndex => 2;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// The same group serves seven document types; the item is ignored, and the is checks also
        /// accept subclasses of the listed types.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SscDocViewModelBase
                   || doc is QualityDocViewModelBase
                   || doc is DataAcquisitionDocViewModelBase
                   || doc is InputOutputDocViewModelBase
                   || doc is LocalUserInterfaceDocViewModelBase
                   || doc is SaveAndRestoreParametersDocViewModel
                   || doc is CmDocViewModel
                ;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The value returned by AddToObservedParameters is kept in the field that the
            // Ssc*CountIsActive properties read, and the handler is registered for changes of that
            // parameter.
            _ssc1SwitchModeParameter =
                AddToObservedParameters(DeviceModel.GetParameter<ISsc1SwitchModeParameter>(),
                    Ssc1SwitchModeParameter_ValueChanged);
            _ssc2SwitchModeParameter =
                AddToObservedParameters(DeviceModel.GetParameter<ISsc2SwitchModeParameter>(),
                    Ssc2SwitchModeParameter_ValueChanged);
            _ssc4SwitchModeParameter =
                AddToObservedParameters(DeviceModel.GetParameter<ISsc4SwitchModeParameter>(),
                    Ssc4SwitchModeParameter_ValueChanged);

            // Builds the initial list; without this call nothing would show until a switch mode
            // changed.
            UpdateSscCountVms();
        }

        /// <summary>
        /// All three handlers do the same full rebuild, because one mode change can add or remove a
        /// counter and also decide whether the notice is needed.
        /// </summary>
        private void Ssc4SwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }

        private void Ssc1SwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }

        private void Ssc2SwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }

        private void UpdateSscCountVms()
        {
            // Existing components are cleared on the UI thread through Caliburn.Micro before the
            // list is rebuilt, so repeated mode changes do not stack duplicate counters.
            Execute.OnUIThread(DeviceGroupComponents.Clear);

            // Counters are appended in channel order 1, 2, 4. For example, with the SSC1 mode
            // nonzero, the SSC2 mode equal to 0 and no SSC4 mode parameter, only the SSC1 counter
            // is added.
            if (Ssc1CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1SwitchCountParameter>(), true));
            }


            if (Ssc2CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc.Ssc2SwitchCountParameter>(), true));
            }

            if (Ssc4CountIsActive)
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4.Ssc4SwitchCountParameter>(), true));
            }

            // Runs after all three checks, so the notice appears only when every channel is off or
            // missing. The clear at the start of the next rebuild removes it again.
            if (!DeviceGroupComponents.Any())
            {
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel("All SSC switch counters are disabled."));
            }
        }

        #endregion

        #endregion
    }
}
