/*
 * Shows switch counters only for the switching signal channels (SSC 1 to 4) whose switch mode is
 * not off. It rebuilds that list whenever any of the four switch mode parameters changes.
 * InitializeDeviceGroupComponents registers one handler per mode parameter and builds the list
 * once. Each handler calls UpdateSscCountVms, which clears all components and adds one counter row
 * per active channel in channel order. When no channel qualifies, a single text row saying all
 * counters are disabled takes their place.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.RightPane
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Caliburn.Micro;
    using System.Linq;
    using TitleTemplates = Ralrarex.Common.SensorPlugin.TitleTemplates;
    
    public class SwitchCountsGroupViewModel
         : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        #region Private constants
        /// <summary>
        /// Switch mode value treated as off; any other value, for example 1 or 2, makes that
        /// channel's counter visible.
        /// </summary>
        private const int OffState = 0;
        #endregion

        #region Ctors
        public SwitchCountsGroupViewModel(IDeviceModelManager deviceModelManager)
             : base(deviceModelManager)
        {
        }
        #endregion

        #region Private properties with conditions
        /// <summary>
        /// False when the model has no SSC 1 switch mode parameter, so a missing parameter hides
        /// the counter instead of throwing; the SSC 2 to 4 properties follow the same rule.
        /// </summary>
        private bool Ssc1CountIsActive =>
            DeviceModel.GetParameter<Ssc1SwitchModeParameter>() != null && DeviceModel.GetParameter<Ssc1SwitchModeParameter>().Value != OffState;

        private bool Ssc2CountIsActive =>
            DeviceModel.GetParameter<Ssc2SwitchModeParameter>() != null && DeviceModel.GetParameter<Ssc2SwitchModeParameter>().Value != OffState;

        private bool Ssc3CountIsActive =>
            DeviceModel.GetParameter<Ssc3SwitchModeParameter>() != null && DeviceModel.GetParameter<Ssc3SwitchModeParameter>().Value != OffState;
        private bool Ssc4CountIsActive =>
            DeviceModel.GetParameter<Ssc4SwitchModeParameter>() != null && DeviceModel.GetParameter<Ssc4SwitchModeParameter>().Value != OffState;

        #endregion

        #region Public properties
        public override string DisplayName =>
            TitleTemplates.GroupTitles.SwitchCounts;

        /// <summary>
        /// Sits between States (1) and ConditionData (3) in index value.
        /// </summary>
        public override int SortingIndex =>
            2;

        public override bool IsOnAlternativePane =>
            true;
        #endregion

        #region Public methods
        /// <summary>
        /// Same nine-type check as the other right-pane groups; item is unused.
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
            // Each of the four mode parameters gets its own handler, though all four handlers end
            // in the same full rebuild.
            AddToObservedParameters(DeviceModel.GetParameter<Ssc1SwitchModeParameter>(), Ssc1SwitchModeParameter_ValueChanged);
            AddToObservedParameters(DeviceModel.GetParameter<Ssc2SwitchModeParameter>(), Ssc2SwitchModeParameter_ValueChanged);
            AddToObservedParameters(DeviceModel.GetParameter<Ssc3SwitchModeParameter>(), Ssc3SwitchModeParameter_ValueChanged);
            AddToObservedParameters(DeviceModel.GetParameter<Ssc4SwitchModeParameter>(), Ssc4SwitchModeParameter_ValueChanged);

            // Builds the initial list; the handlers only fire on later changes.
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

        private void Ssc3SwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }

        private void Ssc4SwitchModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSscCountVms();
        }
        #endregion
        #region Helpers

        /// <summary>
        /// Rebuilds from scratch instead of adding or removing single rows, so the order stays SSC
        /// 1 to 4 whatever order the modes change in. Example: modes 0, 2, 0, 1 give rows for SSC 2
        /// and SSC 4; setting SSC 2 to 0 then leaves only SSC 4.
        /// </summary>
        private void UpdateSscCountVms()
        {
            // Clearing goes through the UI thread because handlers may run on another thread; the
            // adds below go there too, through AddComponent.
            Execute.OnUIThread(() => { DeviceGroupComponents.Clear(); });

            // Each count row is added only when its channel's mode parameter exists and is not
            // off.
            if (Ssc1CountIsActive)
            {
                AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ssc1SwitchCountParameter>(), true));
            }

            if (Ssc2CountIsActive)
            {
                AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ssc2SwitchCountParameter>(), true));
            }

            if (Ssc3CountIsActive)
            {
                AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ssc3SwitchCountParameter>(), true));
            }

            if (Ssc4CountIsActive)
            {
                AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<Ssc4SwitchCountParameter>(), true));
            }

            // Reached with no rows when all four modes are 0 or absent, for example modes 0, 0, 0,
            // 0.
            if (!DeviceGroupComponents.Any())
            {
                // This constructor takes only a text, so the row shows the message instead of a
                // parameter value.
                AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel("All SSC switch counters are disabled."));
            }
        }
        #endregion
    }
}
