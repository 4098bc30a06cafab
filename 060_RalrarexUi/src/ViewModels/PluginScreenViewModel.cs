/*
 * Lists every plugin the plugin manager reports and lets the view switch each one on or off. The
 * list is built lazily on the first read of PluginViewModels and then reused, so plugins the
 * manager reports later are not added. Each row reads its enabled state from the manager on every
 * access and changes it by activating or deactivating the plugin.
 */
using System.Collections.Generic;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.PluginInterfaces;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class PluginScreenViewModel : Screen
    {
        private readonly IPluginCategorizer _pluginCategorizer;
        private readonly IPluginManager _pluginManager;
        private List<PluginViewModel> _pluginViewModels;

        public PluginScreenViewModel(IEventAggregator eventAggregator, IPluginManager pluginManager, IPluginCategorizer pluginCategorizer)
        {
            _pluginManager = pluginManager ?? throw new System.ArgumentNullException(nameof(pluginManager));
            // Stored but not used by any member shown here; the event aggregator is accepted and
            // not stored.
            _pluginCategorizer = pluginCategorizer;
        }

        public IEnumerable<PluginViewModel> PluginViewModels
        {
            get
            {
                // Built once on first read; every later read returns the same list.
                if (_pluginViewModels == null)
                {
                    CreateViewModels();
                }

                return _pluginViewModels;
            }
        }

        private void CreateViewModels()
        {
            _pluginViewModels = new List<PluginViewModel>();

            foreach (var plugin in _pluginManager.Plugins)
            {
                // Each row gets the shared manager so it can query and change its plugin's state
                // itself.
                _pluginViewModels.Add(new PluginViewModel(plugin, _pluginManager));
            }
        }

    }

    public class PluginViewModel : PropertyChangedBase
    {
        private readonly PluginInfo _pluginInfo;
        private readonly IPluginManager _pluginManager;

        public PluginViewModel(PluginInfo pluginInfo, IPluginManager pluginManager)
        {
            _pluginInfo = pluginInfo;
            _pluginManager = pluginManager;
        }

        public string Category => _pluginInfo.Category;

        public string Name => _pluginInfo.Name;

        public string Version => _pluginInfo.Version.ToString();

        public bool IsEnabled
        {
            // No local copy is kept: the value always comes from the manager, so the notification
            // after a toggle shows whatever state the manager then reports.
            get => _pluginManager.IsActive(_pluginInfo);
            set
            {
                if (value)
                {
                    _pluginManager.ActivatePlugin(_pluginInfo);
                }
                else
                {
                    _pluginManager.DeactivatePlugin(_pluginInfo);
                }
                NotifyOfPropertyChange(nameof(IsEnabled));
            }
        }
    }
}
