/*
 * Keeps the device variables of one sensor in step with the device by reading them on demand or
 * when their sync state says they are due. Setup waits until the sensor has a description; then
 * the auto-sync variables are collected, each gets a VariableSyncState keyed by the variable, and
 * refresh notifications from the sensor are routed to the restore manager. Callers attach update
 * tokens to variables to set their polling rate, and a periodic caller drives TriggerUpdate. Every
 * read passes through CheckAndUpdateVariable, which skips untracked variables, pauses during a
 * restore, and updates the error count and timestamp. Sub-variables are mapped to the composite
 * variable that owns them before reading.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Logging;
using Caliburn.Micro;

namespace Ralrarex.Common.Devices.IoLink
{
    public class VariableSyncEngine : IVariableSyncEngine, IDisposable
    {
        private static readonly ILogger Logger = Logger<VariableSyncEngine>.Create();

        /// <summary>
        /// Static, so token ids come from one counter shared by every engine and do not repeat
        /// across sensors.
        /// </summary>
        private static int _tokenId;
        private readonly ISensor _sensor;
        private readonly IVariableRestoreManager _variableRestoreManager;
        private bool _isDisposed;
        private bool _isInitialized;
        /// <summary>
        /// Only variables that are keys here are ever read; this dictionary is also handed to the
        /// restore manager on refresh.
        /// </summary>
        private ConcurrentDictionary<ISensorVariable, VariableSyncState> _states;
        private bool _suppressFurtherLog;
        private System.Collections.Generic.List<ISensorVariable> _variables;

        /// <summary>
        /// Clock used for all due-time checks and LastUpdate stamps, so the time source can be
        /// replaced.
        /// </summary>
        public Func<DateTime> Now { get; set; } = () => DateTime.Now;

        public bool ReadAllVariablesAfterModification { get; set; } = true;

        internal VariableSyncEngine(ISensor sensor, IVariableRestoreManager variableRestoreManager)
        {
            _sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            _variableRestoreManager = variableRestoreManager;

            if (sensor.HasDescription)
            {
                // A sensor without a description has no variables to sync yet, so setup is
                // deferred until HasDescription is raised.
                Init();
            }
            else
            {
                sensor.PropertyChanged += Sensor_PropertyChanged;
            }
        }

        public void Dispose()
        {
            // Set before unsubscribing so reads already running on a background thread see it and
            // stop reading remaining variables.
            _isDisposed = true;
            _sensor.PropertyChanged -= Sensor_PropertyChanged;

            // The refresh handler is attached only by Init, so it is detached only when Init has
            // run.
            if (_isInitialized)
            {
                if (_sensor is ITriggerVariableRefresh triggerSensor)
                {
                    triggerSensor.VariablesRefreshTriggered -= VariablesRefreshTriggered;
                }
            }
        }

        public IUpdateToken StartCyclicUpdate(ISensorVariable sensorVariable, TimeSpan updateCycleTime)
        {
            // Unlike the update methods, token operations throw before initialization rather than
            // being ignored.
            ThrowIfNotInitialized(nameof(StartCyclicUpdate));

            var updateToken = CreateUpdateToken(updateCycleTime);
            StartUpdateVariable(sensorVariable, updateToken);
            return updateToken;
        }

        public IUpdateToken StartCyclicUpdateForDynamicVariables(TimeSpan updateCycleTime)
        {
            ThrowIfNotInitialized(nameof(StartCyclicUpdateForDynamicVariables));

            var updateToken = CreateUpdateToken(updateCycleTime);

            // Variables whose Item is null count as not dynamic.
            var dynamicVariables = _variables.Where(s => s.Item?.GetIsDynamic() ?? false);

            foreach (var variable in dynamicVariables)
            {
                StartUpdateVariable(variable, updateToken);
            }

            return updateToken;
        }

        public void StopCyclicUpdate(IUpdateToken updateToken)
        {
            ThrowIfNotInitialized(nameof(StopCyclicUpdate));

            // Removes the token from every variable's state, since one token may be attached to
            // several variables.
            StopUpdateVariable(updateToken.Id);
        }

        public async Task TriggerUpdate()
        {
            if (!_isInitialized)
            {
                return;
            }

            try
            {
                // Not forced: only variables whose state reports an update as due are read.
                await UpdateVariables();
            }
            catch (Exception e)
            {
                // The flag is never reset, so after the first failure later failures of this
                // engine are not logged.
                if (_suppressFurtherLog == false)
                {
                    Logger.Error(e, "Unable to update sensor variable for device " + _sensor.Identity.UniqueId +
                                    " (this will only be logged one time");
                    _suppressFurtherLog = true;
                }
            }
        }

        public void UpdateIfDynamicOrNotInSync(ISensorVariable variable)
        {
            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            if (!_isInitialized)
            {
                return;
            }

            // State and dynamic flag are taken from the variable passed in, before it is replaced
            // by its composite parent, which is then read.
            var notInSynWithDevice = variable.State.Type != VariableState.SyncWithDevice;
            var isDynamic = variable.Item.GetIsDynamic();

            variable = GetParentIfSubVariable(variable);

            if (notInSynWithDevice || isDynamic)
            {
                CheckAndUpdateVariable(variable, true);
            }
        }

        public void UpdateIfErrorOrUnread(ISensorVariable variable)
        {
            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            if (!_isInitialized)
            {
                return;
            }

            var state = variable.State.Type;

            // Only variables holding a default value, marked unsupported or in error are re-read;
            // any other state returns without reading.
            if (state != VariableState.DefaultValue && state != VariableState.NotSupported &&
                state != VariableState.Error)
            {
                return;
            }

            variable = GetParentIfSubVariable(variable);

            CheckAndUpdateVariable(variable, true);
        }

        public void ForceUpdate(ISensorVariable variable)
        {
            if (!_isInitialized)
            {
                return;
            }

            variable = GetParentIfSubVariable(variable);

            CheckAndUpdateVariable(variable, true);
        }

        internal async Task UpdateAll()
        {
            if (!_isInitialized)
            {
                return;
            }

            // Forced, so every tracked variable is read regardless of error count or tokens.
            await CheckAndUpdateVariablesAsync(_variables, true);
        }

        internal async Task UpdateDynamic()
        {
            if (!_isInitialized)
            {
                return;
            }

            var dynamicValues = _variables.Where(v => v.Item?.GetIsDynamic() ?? false);
            await CheckAndUpdateVariablesAsync(dynamicValues, true);
        }

        private ISensorVariable GetParentIfSubVariable(ISensorVariable variable)
        {
            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            // A tracked variable is returned as is; otherwise it is looked up as a child of a
            // tracked composite, and if none owns it a NoNullAllowedException is thrown.
            if (_states.Keys.Contains(variable))
            {
                return variable;
            }

            return GetCompositeVariableFromChild(variable) ?? throw new NoNullAllowedException(nameof(variable));
        }

        private void ThrowIfNotInitialized([CallerMemberName] string action = null)
        {
            if (!_isInitialized)
            {
                throw new ArgumentException(action + " is not allowed for device without IODD");
            }
        }

        private void Sensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISensor.HasDescription))
            {
                // Unsubscribed before Init so a later change of the same property cannot run setup
                // twice.
                _sensor.PropertyChanged -= Sensor_PropertyChanged;
                Init();
            }
        }

        private void Init()
        {
            _variables = ExtractVariablesForAutomaticSync();
            _states = new ConcurrentDictionary<ISensorVariable, VariableSyncState>();

            foreach (var variable in _variables)
            {
                // LastUpdate of DateTime.MinValue makes each variable due on its first unforced
                // check, even without tokens.
                _states.TryAdd(variable, new VariableSyncState { LastUpdate = DateTime.MinValue });
            }

            if (_sensor is ITriggerVariableRefresh triggerSensor)
            {
                triggerSensor.VariablesRefreshTriggered += VariablesRefreshTriggered;
            }

            _isInitialized = true;
        }

        private System.Collections.Generic.List<ISensorVariable> ExtractVariablesForAutomaticSync()
        {
            return _sensor.Variables.Where(x => x.IsAutoSync()).ToList();
        }

        /// <summary>
        /// Only acts when ReadAllVariablesAfterModification is set, passing all sync states and the
        /// event's cancellation token to the restore manager.
        /// </summary>
        private async void VariablesRefreshTriggered(object sender, VariableRefreshTriggeredEventArgs e)
        {
            if (ReadAllVariablesAfterModification)
            {
                await _variableRestoreManager.RestoreVariables(_states, e.CancellationToken);
            }
        }

        private async Task UpdateVariables()
        {
            await CheckAndUpdateVariablesAsync(_variables, false);
        }

        private void StartUpdateVariable(ISensorVariable variable, IUpdateToken updateToken)
        {
            variable = GetParentIfSubVariable(variable);

            // A missing state leaves state null, so the token is silently not attached.
            _states.TryGetValue(variable, out var state);
            state?.AddUpdateToken(updateToken);
        }

        private ISensorVariable GetCompositeVariableFromChild(ISensorVariable variable)
        {
            // Matches children by Id, returning the first composite whose child list contains that
            // Id.
            return _variables
                .OfType<ISensorVariable<System.Collections.Generic.IEnumerable<ISensorVariable>>>().FirstOrDefault(
                    compositeVariable =>
                        compositeVariable.Value.Any(subVariable => subVariable.Id.Equals(variable.Id)));
        }

        private void StopUpdateVariable(int tokenId)
        {
            foreach (var state in _states.Values)
            {
                state.RemoveUpdateToken(tokenId);
            }
        }

        private void CheckAndUpdateVariables(System.Collections.Generic.IEnumerable<ISensorVariable> variables, 
            bool forceUpdate)
        {
            foreach (var variable in variables)
            {
                CheckAndUpdateVariable(variable, forceUpdate);
            }
        }

        private async Task CheckAndUpdateVariablesAsync(System.Collections.Generic.IEnumerable<ISensorVariable> variables,
            bool forceUpdate)
        {
            // Runs the whole batch on the thread pool, reading variables one after another rather
            // than in parallel.
            await Task.Run(() => CheckAndUpdateVariables(variables, forceUpdate));
        }

        private void CheckAndUpdateVariable(ISensorVariable variable, bool forceUpdate)
        {
            // Variables outside the tracked set are ignored, which is why callers map
            // sub-variables to their parent first.
            if (!_states.TryGetValue(variable, out var state))
            {
                return;
            }

            // No reads while the restore manager is restoring values, not even forced ones.
            if (_variableRestoreManager.IsRestoring)
            {
                return;
            }

            if (forceUpdate || state.CheckIfUpdateRequired(Now()))
            {
                if (!_isDisposed)
                {
                    try
                    {
                        variable.ReadFromDevice();
                        // Each success lowers the error count by one, down to zero; e.g. from 3
                        // (one-minute polling) a success brings it to 2 and the token rate applies
                        // again.
                        if (state.ErrorCount > 0)
                        {
                            state.ErrorCount--;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(ex, "Error reading variable " + variable.Id);
                        // Failures raise the count; at 3 the state limits polling to once a minute
                        // and at 10 stops unforced polling.
                        state.ErrorCount++;
                    }

                    // Stamped after success and failure alike, so a failing variable also waits
                    // its full interval before the next unforced try.
                    state.LastUpdate = Now();
                }
            }
        }

        private IUpdateToken CreateUpdateToken(TimeSpan timeSpan)
        {
            _tokenId++;

            // The token receives StopUpdateVariable as a callback together with its id and cycle
            // time.
            return new UpdateToken(_tokenId, timeSpan, StopUpdateVariable);
        }
    }
}
