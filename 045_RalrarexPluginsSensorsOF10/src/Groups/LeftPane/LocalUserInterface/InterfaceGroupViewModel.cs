/*
 * Left-pane group of interface settings for any local user interface document. During component
 * initialization it adds a help-tipped "General settings" section and a "Display settings"
 * section, each holding one combo-box row per optional parameter the device model actually has.
 * Every parameter it shows is also recorded, so activating the group starts cyclic updates on all
 * of them and deactivating it stops them again. Initialization must therefore run before
 * activation or deactivation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.LeftPane.LocalUserInterface
{
    public class InterfaceGroupViewModel : DeviceGroupBaseViewModel<OF10DeviceModelBase>
    {
        /// <summary>
        /// Null until InitializeDeviceGroupComponents runs; both OnActivateAsync and
        /// OnDeactivateAsync iterate it.
        /// </summary>
        private List<IDeviceParameter> _parameterWithCyclicUpdate;
        /// <summary>
        /// Used once, to attach the general-settings help key to its section.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <inheritdoc />
        public InterfaceGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.InterfaceSettings;
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matches both the monitoring and the parametrization local user interface docs, since
            // both derive from this base.
            return doc is LocalUserInterfaceDocViewModelBase;
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            foreach (var deviceParameter in _parameterWithCyclicUpdate)
            {
                // All recorded parameters get the same argument of 1500, and they are started
                // before base activation runs.
                deviceParameter.StartCyclicUpdate(1500);
            }

            return base.OnActivateAsync(cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            foreach (var deviceParameter in _parameterWithCyclicUpdate)
            {
                // Stopped on every deactivation, whether close is true or false, and before base
                // deactivation runs.
                deviceParameter.StopCyclicUpdate();
            }

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // A fresh list per initialization keeps a repeated initialization from adding
            // duplicate entries.
            _parameterWithCyclicUpdate = new List<IDeviceParameter>();

            // GENERAL SECTION
            InitializeGeneralSection();

            // DISPLAY SETTINGS
            InitializeDisplaySettings();
        }

        private void InitializeGeneralSection()
        {
            // The section is added first and then filled, so its components appear in the order of
            // the checks below.
            var generalSettingsSection = AddSection(new DeviceGroupSectionViewModel("General settings"));
            _helpTipServiceAllocator.Assign(generalSettingsSection, "OF10.GeneralSettings");

            // Each parameter is optional; a missing one gets neither a row nor cyclic updates. For
            // example, if the device lacks IQ2Parameter, this section shows three rows and adds
            // three entries to the list.
            if (DeviceModel.HasParameter<IAutoSetModeParameter>())
            {
                var parameter = DeviceModel.GetParameter<IAutoSetModeParameter>();
                generalSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }

            if (DeviceModel.HasParameter<IQ2Parameter>())
            {
                var parameter = DeviceModel.GetParameter<IQ2Parameter>();
                generalSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }

            if (DeviceModel.HasParameter<IButtonInterfaceSettingParameter>())
            {
                var parameter = DeviceModel.GetParameter<IButtonInterfaceSettingParameter>();
                generalSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }

            if (DeviceModel.HasParameter<ILockModeParameter>())
            {
                var parameter = DeviceModel.GetParameter<ILockModeParameter>();
                generalSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }
        }

        private void InitializeDisplaySettings()
        {
            // Unlike the general section, this one gets no help-tip key.
            var displaySettingsSection = AddSection(new DeviceGroupSectionViewModel("Display settings"));

            // Same guard pattern: with neither display parameter present, the section stays empty
            // and nothing is added to the list.
            if (DeviceModel.HasParameter<IDisplayParameter>())
            {
                var parameter = DeviceModel.GetParameter<IDisplayParameter>();
                displaySettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }

            if (DeviceModel.HasParameter<IDisplayModeParameter>())
            {
                var parameter = DeviceModel.GetParameter<IDisplayModeParameter>();
                displaySettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(parameter));
                _parameterWithCyclicUpdate.Add(parameter);
            }
        }
    }
}
