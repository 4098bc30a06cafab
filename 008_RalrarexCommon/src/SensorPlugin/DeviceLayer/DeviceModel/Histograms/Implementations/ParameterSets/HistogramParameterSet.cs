using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets
{
    /// <summary>
    /// A histogram of a device: its bins are the items of the record variable Id from the sub-index
    /// SubIndexOfFirstBin on (NumberOfBins of them, or all the record holds from there when that is 0),
    /// each a count. The record is read again every CyclicUpdateTimeMs while the refresh trigger runs.
    /// </summary>
    public class HistogramParameterSet : IHistogramParameterSet
    {
        private ISensorVariable<IEnumerable<ISensorVariable>> _variable;
        private IVariableSyncEngine _syncEngine;
        private IUpdateToken _updateToken;
        private Unit _unit;

        public event EventHandler<ValueChangedEventArgs<IEnumerable<ulong>>> ValuesChanged;

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public string Id { get; set; }

        public int SubIndexOfFirstBin { get; set; }

        public int NumberOfBins { get; set; }

        public int CyclicUpdateTimeMs { get; set; }

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public Unit Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(value));
            }
        }

        public IDeviceCommand ResetDataCommand { get; set; }

        public bool IsDeviceAssigned => _variable != null;

        public IEnumerable<ulong> GetBinValues()
        {
            var items = _variable?.Value?.Skip(SubIndexOfFirstBin - 1) ?? Enumerable.Empty<ISensorVariable>();
            if (NumberOfBins > 0)
            {
                items = items.Take(NumberOfBins);
            }

            return items.Select(item => Convert.ToUInt64(item.GetValue() ?? 0UL)).ToList();
        }

        public int GetNumberOfBins() => GetBinValues().Count();

        public void AssignDevice(ISensor sensor)
        {
            UnAssignDevice();
            _variable = sensor?.GetVariable<ISensorVariable<IEnumerable<ISensorVariable>>>(Id);
            if (_variable != null)
            {
                _variable.PropertyChanged += Variable_PropertyChanged;
            }
        }

        public void UnAssignDevice()
        {
            StopRefreshTrigger();
            if (_variable != null)
            {
                _variable.PropertyChanged -= Variable_PropertyChanged;
            }

            _variable = null;
        }

        public void SetSyncEngine(IVariableSyncEngine syncEngine) => _syncEngine = syncEngine;

        public void ForceUpdate()
        {
            if (_variable != null)
            {
                _syncEngine?.ForceUpdate(_variable);
            }
        }

        public void StartRefreshTrigger()
        {
            if (_variable != null && _syncEngine != null && _updateToken == null && CyclicUpdateTimeMs > 0)
            {
                _updateToken = _syncEngine.StartCyclicUpdate(_variable, TimeSpan.FromMilliseconds(CyclicUpdateTimeMs));
            }
        }

        public void StopRefreshTrigger()
        {
            if (_updateToken != null)
            {
                _syncEngine?.StopCyclicUpdate(_updateToken);
                _updateToken = null;
            }
        }

        public void Dispose() => UnAssignDevice();

        private void Variable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValuesChanged?.Invoke(this, new ValueChangedEventArgs<IEnumerable<ulong>>(GetBinValues()));
        }
    }
}
