/*
 * Tracks a histogram as a run of sensor variables, one per bin, all under one variable ID with
 * consecutive subindices starting at the first bin. A collector built with CyclicUpdateTimeMs
 * watches the bin variables, and each of its PropertyChanged events raises ValuesChanged with the
 * bin counts. An optional sync engine refreshes the variable at subindex 0 on the same interval.
 * AssignDevice clears the sync engine and the refresh request, so assign the device first, then
 * call SetSyncEngine and StartRefreshTrigger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class HistogramParameterCollection : IHistogramParameterCollection
    {
        private readonly int _firstBinSubIndex;
        private readonly string _firstBinVariableId;
        /// <summary>
        /// Filled in subindex order by AssignDevice and emptied by UnAssignDevice; GetBinValues and
        /// GetNumberOfBins read it.
        /// </summary>
        private readonly List<ISensorVariable<ulong?>> _binVariables = new List<ISensorVariable<ulong?>>();

        private readonly int _numberOfBins;
        private readonly TimedPropertyChangedCollector _propertyChangedCollector;
        /// <summary>
        /// Remembers a StartRefreshTrigger request, so SetSyncEngine or an interval change can
        /// start the cyclic update once that is possible.
        /// </summary>
        private bool _cyclicUpdateIsRequired;
        private ulong _cyclicUpdateTimeMs;
        private ISensorVariable _histogramVariable;
        private IVariableSyncEngine _syncEngine;
        private IUpdateToken _updateToken;

        public HistogramParameterCollection(string variableId, int subIndexOfFirstBin, int numberOfBins)
        {
            _firstBinVariableId = variableId;
            _firstBinSubIndex = subIndexOfFirstBin;
            _numberOfBins = numberOfBins;
            // CyclicUpdateTimeMs is still 0 here; the setter passes later values on to the
            // collector.
            _propertyChangedCollector = new TimedPropertyChangedCollector(CyclicUpdateTimeMs);
        }

        public bool IsDeviceAssigned { get; private set; }

        public ulong CyclicUpdateTimeMs
        {
            get => _cyclicUpdateTimeMs;
            set
            {
                // A requested refresh is stopped and started again so the sync engine uses the new
                // interval. Setting 0 stops the update but keeps it requested, because
                // StartRefreshTrigger then returns early.
                if (_cyclicUpdateTimeMs != value)
                {
                    _cyclicUpdateTimeMs = value;
                    _propertyChangedCollector.ChangeInterval(value);
                    if (_cyclicUpdateIsRequired)
                    {
                        StopRefreshTrigger();
                        StartRefreshTrigger();
                    }
                }
            }
        }

        public event EventHandler<ValueChangedEventArgs<IEnumerable<ulong>>> ValuesChanged;

        public void AssignDevice(Devices.ISensor sensor)
        {
            // Clearing the earlier assignment first also drops the sync engine and the refresh
            // request; a null sensor leaves the collection unassigned.
            UnAssignDevice();
            if (sensor == null)
            {
                return;
            }
            // Subindex 0 of the same variable ID is the variable the sync engine refreshes.
            _histogramVariable = sensor.GetVariable<ISensorVariable>(_firstBinVariableId, 0);

            for (var i = 0; i < _numberOfBins; i++)
            {
                // Example: first-bin subindex 2 with 4 bins reads subindices 2, 3, 4 and 5.
                var variable = sensor.GetVariable<ISensorVariable<ulong?>>(_firstBinVariableId, _firstBinSubIndex + i);
                if (variable == null)
                {
                    // Bins read before the missing one stay registered, and IsDeviceAssigned stays
                    // false.
                    throw new InvalidDeviceModelException("Variable " + _firstBinVariableId + ":" +
                                                          (_firstBinSubIndex + i) + " not found for sensor device");
                }
                _binVariables.Add(variable);
                _propertyChangedCollector.AddItem(variable);
            }
            _propertyChangedCollector.Start();
            // Removing the handler first keeps repeated assignments from subscribing it twice.
            _propertyChangedCollector.PropertyChanged -= PropertyChangedCollector_PropertyChanged;
            _propertyChangedCollector.PropertyChanged += PropertyChangedCollector_PropertyChanged;
            IsDeviceAssigned = true;
        }

        /// <summary>
        /// Unsubscribes before disposing the collector, then releases the bin variables and any
        /// cyclic update.
        /// </summary>
        public void Dispose()
        {
            _propertyChangedCollector.PropertyChanged -= PropertyChangedCollector_PropertyChanged;
            _propertyChangedCollector.Dispose();
            UnAssignDevice();
        }

        /// <summary>
        /// Must come after AssignDevice, which clears the engine; if a refresh was already
        /// requested, it starts at once.
        /// </summary>
        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
            _syncEngine = syncEngine;
            if (_cyclicUpdateIsRequired)
            {
                StartRefreshTrigger();
            }
        }

        public void StartCyclicUpdate()
        {
        }

        public void StopCyclicUpdate()
        {
            StopRefreshTrigger();
        }

        /// <summary>
        /// Records the request even when the update cannot start yet: with interval 0, no sync
        /// engine or no assigned device, it just returns.
        /// </summary>
        public void StartRefreshTrigger()
        {
            _cyclicUpdateIsRequired = true;
            if (CyclicUpdateTimeMs == 0 || _syncEngine == null || _histogramVariable == null)
            {
                return;
            }
            _updateToken = _syncEngine.StartCyclicUpdate(_histogramVariable,
                TimeSpan.FromMilliseconds(CyclicUpdateTimeMs));
        }

        /// <summary>
        /// Clears the request and, when a token exists, stops that cyclic update and drops the
        /// token.
        /// </summary>
        public void StopRefreshTrigger()
        {
            _cyclicUpdateIsRequired = false;
            if (_syncEngine == null || _updateToken == null)
            {
                return;
            }
            _syncEngine.StopCyclicUpdate(_updateToken);
            _updateToken = null;
        }

        /// <summary>
        /// Lazily yields each bin's value, 0 where a bin has none; the values are read when the
        /// caller enumerates, not when this is called.
        /// </summary>
        public IEnumerable<ulong> GetBinValues()
        {
            foreach (var variable in _binVariables)
            {
                yield return variable.Value ?? 0;
            }
        }

        /// <summary>
        /// Counts the bins actually assigned, so it is 0 before AssignDevice rather than the
        /// configured number of bins.
        /// </summary>
        public int GetNumberOfBins()
        {
            return _binVariables.Count;
        }

        /// <summary>
        /// StopRefreshTrigger runs before the engine is cleared, so an active cyclic update is
        /// stopped on the old engine.
        /// </summary>
        public void UnAssignDevice()
        {
            _histogramVariable = null;
            _propertyChangedCollector.Stop();
            _propertyChangedCollector.Clear();
            _binVariables.Clear();
            StopRefreshTrigger();
            _syncEngine = null;
            _histogramVariable = null;
            IsDeviceAssigned = false;
        }

        /// <summary>
        /// The event args carry the lazy GetBinValues sequence, so handlers see bin values as of
        /// the moment they enumerate it.
        /// </summary>
        private void PropertyChangedCollector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValuesChanged?.Invoke(this,
                new ValueChangedEventArgs<IEnumerable<ulong>>(GetBinValues()));
        }
    }
}
