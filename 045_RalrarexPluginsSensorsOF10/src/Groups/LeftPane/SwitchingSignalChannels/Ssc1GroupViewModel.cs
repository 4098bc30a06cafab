/*
 * Builds the left-pane settings group for switching signal channel 1 of an OF10 device model,
 * offered only beside SSC document views. InitializeDeviceGroupComponents adds eight sections in a
 * fixed order. Most section helpers add a control only when the device model has the matching
 * parameter, and record that parameter in a shared list. Activating the screen starts cyclic
 * updates for every parameter in that list and deactivating stops them, so the list must be built
 * before the first activation. A teach assistant dialog is opened on request through the injected
 * factory, with the channel fixed to Ssc1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.LeftPane.SwitchingSignalChannels
{
    public class Ssc1GroupViewModel
        : DeviceGroupBaseViewModel<OF10DeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Optional hint texts. This stays null when the constructor argument is omitted, and it is
        /// passed on unchanged to the teach assistant.
        /// </summary>
        private readonly HintTextCollections _hintTextCollections;
        private readonly ITeachBoxFactory _teachBoxFactory;

        /// <summary>
        /// Parameters whose controls were added and which are polled while the group is active. The
        /// section helpers fill it during InitializeDeviceGroupComponents. Every entry must
        /// implement both IManualSyncable and ISyncable, because the activation and deactivation
        /// casts require them.
        /// </summary>
        private List<IDeviceParameter> _parameterWithCyclicUpdate;

        public Ssc1GroupViewModel(IDeviceModelManager deviceModelManager, ITeachBoxFactory teachBoxFactory, IHelpTipServiceAllocator helpTipServiceAllocator, HintTextCollections hintTextCollections = null)
            : base(deviceModelManager)
        {
            _teachBoxFactory = teachBoxFactory;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _hintTextCollections = hintTextCollections;
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        public override int SortingIndex => 0;

        /// <summary>
        /// Ties the group to a document only by the document's type: any view model derived from
        /// SscDocViewModelBase matches, and the item argument plays no part.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SscDocViewModelBase;
        }

        /// <summary>
        /// Starts polling each collected parameter with an interval argument of 1500 before the
        /// base activation runs. A parameter that does not implement IManualSyncable makes the cast
        /// throw.
        /// </summary>
        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            foreach (var parameter in _parameterWithCyclicUpdate)
            {
                var runner = (IManualSyncable)parameter;
                runner.StartCyclicUpdate(1500);
            }

            return base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// Stops the polling that OnActivateAsync started, over the same list. This happens on
        /// plain deactivation and on close alike, so no parameter keeps updating while the group is
        /// inactive.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            foreach (var parameter in _parameterWithCyclicUpdate)
            {
                var runner = (ISyncable)parameter;
                runner.StopCyclicUpdate();
            }

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // A fresh list is created on each call, so rebuilding the components keeps no
            // parameters from an earlier build. The calls below set the order in which the
            // sections appear.
            _parameterWithCyclicUpdate = new List<IDeviceParameter>();

            InitializeSwitchPointSection();
            InitializeSwitchPointTeachSection();
            InitializeTeachBox();
            InitializeSwitchCounterSection();
            InitializeHysteresisSection();
            InitializePolaritySection();
            InitializeTimeFilterSection();
            InitializeGeneralSection();
        }

        private void InitializeSwitchPointSection()
        {
            var switchPointSection = AddSection(new DeviceGroupSectionViewModel("Switch point"));
            _helpTipServiceAllocator.Assign(switchPointSection, "OF10.SwitchingSignalChannel");

            var ssc1Title = "Switch point";
            // Both the absolute and the percentage set point get a text box under the same title,
            // and the display mode parameter decides which one is visible. The percentage and
            // display mode parameters have no HasParameter check of their own, so this branch
            // needs them to exist whenever the set point parameter does.
            if (DeviceModel.HasParameter<ISsc1SetPoint1Parameter>())
            {
                var switchPointParameter = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>();
                var switchPointPercentageParameter = DeviceModel.GetParameter<FloatSetPointParameter>();
                var displayModeParameter = DeviceModel.GetParameter<DisplayModeParameter>();

                // Visible only for the two percentage display modes. For example, StandardPercent
                // shows the percentage box and hides the other, while Standard or Inverted does
                // the reverse.
                var unitInPercentage = new StateVisibilityCondition(displayModeParameter, new List<Enum>()
                                                                                               {
                                                                                                   DisplayModeParameter.States.InvertedPercent,
                                                                                                   DisplayModeParameter.States.StandardPercent,
                                                                                               });
                var unitInOther = new StateVisibilityCondition(displayModeParameter, new List<Enum>()
                                                                                               {
                                                                                                   DisplayModeParameter.States.Standard,
                                                                                                   DisplayModeParameter.States.Inverted,
                                                                                               });

                var switchPointSectionViewModel
                    = switchPointSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(ssc1Title,
                                                                                          switchPointParameter));
                var switchPointPercentSectionViewModel
                    = switchPointSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(ssc1Title, switchPointPercentageParameter));

                switchPointSectionViewModel.AddVisibilityCondition(unitInOther);
                switchPointPercentSectionViewModel.AddVisibilityCondition(unitInPercentage);

                _parameterWithCyclicUpdate.Add(switchPointParameter);
            }

            // Independent of the block above: when present, the auto-set value gets its own text
            // box, labelled by the parameter itself.
            if (DeviceModel.HasParameter<IAutoSetParameter>())
            {
                var switchPointAutoParameter = DeviceModel.GetParameter<IAutoSetParameter>();
                switchPointSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(switchPointAutoParameter));

                _parameterWithCyclicUpdate.Add(switchPointAutoParameter);
            }
        }

        private void InitializeSwitchPointTeachSection()
        {
            var switchPointTeachSection = AddSection(new DeviceGroupSectionViewModel("Static 1-Point teach-in"));
            _helpTipServiceAllocator.Assign(switchPointTeachSection, "OF10.StaticTeach");

            // The teach mode combo box and the teach command button are added without a
            // HasParameter check, so the device model must provide both.
            switchPointTeachSection.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOf10TeachModeParameter>()));
            switchPointTeachSection.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IStaticTeachSetPoint1Command>()));
        }

        private void InitializeTeachBox()
        {
            // Holds a single button whose action opens the teach assistant dialog.
            var teachSection = AddSection(new DeviceGroupSectionViewModel(TeachBoxTexts.AdvancedTeachTitle));

            teachSection.AddComponent(new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));
        }

        /// <summary>
        /// Hands the factory this group as owner, the current device model, channel Ssc1 and the
        /// optional hint texts, which may be null. The factory's task is returned to the button.
        /// </summary>
        private Task OpenTeachBox()
        {
            return _teachBoxFactory.OpenTeachBoxFor(this, DeviceModel, SscType.Ssc1, _hintTextCollections);
        }

        private void InitializeSwitchCounterSection()
        {
            var switchCounterSection = AddSection(new DeviceGroupSectionViewModel("Switch counter"));

            // The reset command is fetched unconditionally, and nothing from this section joins
            // the cyclic list.
            switchCounterSection.AddComponent(new DeviceGroupButtonViewModel("Reset switch counter", DeviceModel.GetCommand<ISsc1CounterResetCommand>()));
        }

        private void InitializeHysteresisSection()
        {
            // The section is added even when the device has no hysteresis parameter, in which case
            // it has no controls.
            var hysteresisSection = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));

            if (DeviceModel.HasParameter<IHysteresisParameter>())
            {
                var hysteresisParameter = DeviceModel.GetParameter<IHysteresisParameter>();

                hysteresisSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(hysteresisParameter));

                _parameterWithCyclicUpdate.Add(hysteresisParameter);
            }
        }

        private void InitializePolaritySection()
        {
            var polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));

            // Unlike the other sections, the help tip here is assigned only when the polarity
            // parameter exists.
            if (DeviceModel.HasParameter<IPolarityParameter>())
            {
                _helpTipServiceAllocator.Assign(polaritySection, "OF10.Polarity");

                var polarityParameter = DeviceModel.GetParameter<IPolarityParameter>();

                polaritySection.AddComponent(new DeviceGroupRadioBoxViewModel(polarityParameter));

                _parameterWithCyclicUpdate.Add(polarityParameter);
            }
        }

        private void InitializeTimeFilterSection()
        {
            var timeFilterSection = AddSection(new DeviceGroupSectionViewModel("Timer settings"));

            _helpTipServiceAllocator.Assign(timeFilterSection, "OF10.TimerSettings");

            // Each of the four timer-related parameters is checked and added separately, so any
            // subset can appear. They appear in the order function, timer 1, timer 2, response
            // time.
            if (DeviceModel.HasParameter<ITimerFunctionParameter>())
            {
                var timerFunctionParameter = DeviceModel.GetParameter<ITimerFunctionParameter>();

                timeFilterSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(timerFunctionParameter));

                _parameterWithCyclicUpdate.Add(timerFunctionParameter);
            }

            if (DeviceModel.HasParameter<Timer1Parameter>())
            {
                var timer1Parameter = DeviceModel.GetParameter<Timer1Parameter>();

                timeFilterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(timer1Parameter));

                _parameterWithCyclicUpdate.Add(timer1Parameter);
            }

            if (DeviceModel.HasParameter<Timer2Parameter>())
            {
                var timer2Parameter = DeviceModel.GetParameter<Timer2Parameter>();

                timeFilterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(timer2Parameter));

                _parameterWithCyclicUpdate.Add(timer2Parameter);
            }

            if (DeviceModel.HasParameter<IResponseTimeParameter>())
            {
                var responseTimeParameter = DeviceModel.GetParameter<IResponseTimeParameter>();

                timeFilterSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(responseTimeParameter));

                _parameterWithCyclicUpdate.Add(responseTimeParameter);
            }
        }

        private void InitializeGeneralSection()
        {
            var generalSection = AddSection(new DeviceGroupSectionViewModel("General settings"));

            // The help tip key covers the whole section, which holds the LED power and crosstalk
            // settings when they are present.
            _helpTipServiceAllocator.Assign(generalSection, "OF10.AntiCrossTalk");

            if (DeviceModel.HasParameter<ILedPowerParameter>())
            {
                var ledPowerParameter = DeviceModel.GetParameter<ILedPowerParameter>();

                generalSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(ledPowerParameter));

                _parameterWithCyclicUpdate.Add(ledPowerParameter);
            }

            if (DeviceModel.HasParameter<ICrossTalkParameter>())
            {
                var crossTalkParameter = DeviceModel.GetParameter<ICrossTalkParameter>();

                generalSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(crossTalkParameter));

                _parameterWithCyclicUpdate.Add(crossTalkParameter);
            }
        }
    }
}
