/*
 * Hosts the settings dialog's two child screens, a customization screen and a plugin management
 * screen, which it builds once in its constructor from the shared event aggregator, plugin manager
 * and plugin categorizer. Views bind to the two properties, and assigning either one raises a
 * change notification so a bound view switches to the new instance.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class SettingsBoxDialogViewModel : Screen, ISettingsBoxDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IPluginCategorizer _pluginCategorizer;
        private readonly IPluginManager _pluginManager;
        private CustomizationScreenViewModel _customizationScreen;

        private PluginScreenViewModel _pluginScreen;

        public SettingsBoxDialogViewModel(IEventAggregator eventAggregator, IPluginManager pluginManager,
            IPluginCategorizer pluginCategorizer)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _pluginManager = pluginManager ?? throw new ArgumentNullException(nameof(pluginManager));
            _pluginCategorizer = pluginCategorizer;

            // The customization screen needs only the event aggregator, while the plugin screen
            // also gets the plugin manager and categorizer that were passed in.
            _customizationScreen = new CustomizationScreenViewModel(_eventAggregator);
            _pluginScreen = new PluginScreenViewModel(eventAggregator, pluginManager, pluginCategorizer);
        }

        public CustomizationScreenViewModel CustomizationScreen
        {
            get => _customizationScreen;
            set
            {
                _customizationScreen = value;
                NotifyOfPropertyChange(() => CustomizationScreen);
            }
        }

        public PluginScreenViewModel PluginScreen
        {
            get => _pluginScreen;
            set
            {
                _pluginScreen = value;
                NotifyOfPropertyChange(() => PluginScreen);
            }
        }

        public void OnDeactivate()
        {
        }
    }
}
