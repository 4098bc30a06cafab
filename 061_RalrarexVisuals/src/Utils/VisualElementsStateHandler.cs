/*
 * Holds UI layout state for the visuals: whether the module bar is collapsed, which module the
 * start screen shows, and a collapsed flag for each side bar, keyed by string. The configuration
 * object is loaded once in the constructor and written back in Dispose; between those calls every
 * setter changes it only in memory. Side-bar state lives in a session dictionary seeded from file
 * entries marked for file saving. Entries marked that way are also mirrored into the file
 * configuration, so only they outlive the session. Reads resolve each side bar through its
 * CollapsedBehaviour: forced collapsed, forced open, or the remembered flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.Utils
{
    public class VisualElementsStateHandler : IDisposable
    {
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Session view of side-bar states. Entries seeded from the file are the same objects held
        /// by the file configuration, so changing one changes the other.
        /// </summary>
        private readonly Dictionary<string, SideBarCollapsedConfigurationData> _sessionVisualElementsCollapsedState;
        private readonly VisualElementsStateConfiguration _visualElementsStateConfigurationFromFile;
        private static readonly ILogger Logger = Logger<VisualElementsStateHandler>.Create();

        public VisualElementsStateHandler(IConfigurationService configurationService)
        {
            _configurationService = configurationService;

            _visualElementsStateConfigurationFromFile =
                _configurationService.GetConfig<VisualElementsStateConfiguration>();

            if (_visualElementsStateConfigurationFromFile.SideBarCollapsedStates == null)
            {
                // A missing dictionary in the loaded configuration is replaced with an empty one,
                // so later lookups and inserts never see null.
                _visualElementsStateConfigurationFromFile.SideBarCollapsedStates =
                    new Dictionary<string, SideBarCollapsedConfigurationData>();
            }

            _sessionVisualElementsCollapsedState = new Dictionary<string, SideBarCollapsedConfigurationData>();
            // Entries whose SaveBehaviour is not File are not loaded, so those side bars start the
            // session as unknown keys.
            var visualElementsStateSaved = _visualElementsStateConfigurationFromFile.SideBarCollapsedStates
                                               .Where(keyPair =>
                                                          keyPair.Value.SaveBehaviour ==
                                                          CollapsedStateSaveBehaviour.File);
            foreach (var keyValuePair in visualElementsStateSaved)
            {
                _sessionVisualElementsCollapsedState[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        public void Dispose()
        {
            try
            {
                // Saving errors are logged rather than thrown, so disposing never fails because
                // the configuration could not be written.
                _configurationService.SetConfig(_visualElementsStateConfigurationFromFile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error saving module state.");
            }
        }

        public void SetModuleBarCollapsedState(bool collapsedState)
        {
            _visualElementsStateConfigurationFromFile.ModuleBarCollapsedState = collapsedState;
        }

        public bool GetModuleBarCollapsedState()
        {
            return _visualElementsStateConfigurationFromFile.ModuleBarCollapsedState;
        }

        public void StoreStartScreenModule(IModule module)
        {
            _visualElementsStateConfigurationFromFile.StartScreenModuleName = module.ModuleId;
        }

        public string GetStartScreenModule()
        {
            // A null or empty stored name falls back to "CONNECTIVITY".
            return !string.IsNullOrEmpty(_visualElementsStateConfigurationFromFile.StartScreenModuleName)
                       ? _visualElementsStateConfigurationFromFile.StartScreenModuleName
                       : "CONNECTIVITY";
        }

        public void SetSideBarCollapsedState(string key, bool isCollapsed)
        {
            // An unknown key gets a new entry set to File save behaviour, so its state will be
            // copied to the file configuration.
            if (!_sessionVisualElementsCollapsedState.ContainsKey(key))
            {
                CreateNewSessionConfiguration(key);
            }

            _sessionVisualElementsCollapsedState[key].IsCollapsed = isCollapsed;
            if (_sessionVisualElementsCollapsedState[key].SaveBehaviour ==
                CollapsedStateSaveBehaviour.File)
            {
                // Example: setting a new key "Left" to true creates a session entry with File
                // behaviour, then a file entry with IsCollapsed true and SaveBehaviour File, which
                // Dispose persists.
                CopyToFileConfiguration(key, _sessionVisualElementsCollapsedState[key]);
            }
        }

        public bool GetSideBarCollapsedState(string key, bool defaultState)
        {
            // A null or empty key returns the default without storing an entry.
            if (string.IsNullOrEmpty(key))
            {
                return defaultState;
            }

            if (!_sessionVisualElementsCollapsedState.ContainsKey(key))
            {
                // The default is recorded for an unknown key but not copied to the file
                // configuration; only SetSideBarCollapsedState does that.
                CreateNewSessionConfiguration(key);
                _sessionVisualElementsCollapsedState[key].IsCollapsed = defaultState;
            }

            switch (_sessionVisualElementsCollapsedState[key].CollapsedBehaviour)
            {
                case CollapsedStateBehaviour.Collapsed:
                    return true;

                case CollapsedStateBehaviour.NotCollapsed:
                    return false;

                case CollapsedStateBehaviour.Remember:
                    return _sessionVisualElementsCollapsedState[key].IsCollapsed;

                default:
                    // Only the three known behaviours are handled; any other enum value throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void CopyToFileConfiguration(string key, SideBarCollapsedConfigurationData sideBarCollapsedInfoData)
        {
            // Only IsCollapsed and SaveBehaviour are copied; a file entry created here keeps the
            // default CollapsedBehaviour of a new object.
            if (!_visualElementsStateConfigurationFromFile.SideBarCollapsedStates.ContainsKey(key))
            {
                _visualElementsStateConfigurationFromFile.SideBarCollapsedStates[key] =
                    new SideBarCollapsedConfigurationData();
            }

            _visualElementsStateConfigurationFromFile.SideBarCollapsedStates[key].IsCollapsed =
                sideBarCollapsedInfoData.IsCollapsed;
            _visualElementsStateConfigurationFromFile.SideBarCollapsedStates[key].SaveBehaviour =
                sideBarCollapsedInfoData.SaveBehaviour;
        }

        private void CreateNewSessionConfiguration(string key)
        {
            _sessionVisualElementsCollapsedState[key] = new SideBarCollapsedConfigurationData();
            _sessionVisualElementsCollapsedState[key].SaveBehaviour = CollapsedStateSaveBehaviour.File;
        }
    }
}
