using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    /// <summary>
    /// Long parameter calculated from its source parameters. The raw Value relates to the scaled
    /// value as for a LongParameter (scaled = Offset + Value * Factor), and raw values can map to
    /// named states.
    /// </summary>
    public class CalculatedLongParameter : CalculatedNumericParameterBase, ILongParameter
    {
        #region Members

        private readonly Dictionary<long, DeviceState> _states = new Dictionary<long, DeviceState>();

        #endregion

        #region Properties

        /// <summary>
        /// 0 while the scaled value cannot be calculated (NaN).
        /// </summary>
        public long Value
        {
            get
            {
                var scaledValue = ScaledValue;
                return double.IsNaN(scaledValue) ? 0 : (long) Math.Round((scaledValue - Offset) / Factor);
            }
            set => ScaledValue = Offset + value * Factor;
        }

        public override object ValueObject
        {
            get => Value;
            set
            {
                if (value.TryConvertToInt64(out var longValue))
                {
                    Value = longValue;
                }
            }
        }

        /// <summary>
        /// A calculated value has no device description, so there are no value items.
        /// </summary>
        public List<SingleValueBase> ValueItems { get; } = new List<SingleValueBase>();

        public DeviceState DefaultDeviceState { get; set; }

        public DeviceState ActualDeviceState => _states.TryGetValue(Value, out var deviceState) ? deviceState : DefaultDeviceState;

        public string ActualStateTitle => ActualDeviceState?.Title ?? BasicParameterStates.Unknown.ToString();

        public Enum ActualStateFlag => ActualDeviceState?.Flag ?? BasicParameterStates.Unknown;

        #endregion

        #region Methods

        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            return _states.Values;
        }

        public bool IsStateUnknown()
        {
            return ActualDeviceState == null;
        }

        public bool IsStateActive(Enum stateFlag)
        {
            return ActualDeviceState?.Flag != null && ActualDeviceState.Flag.Equals(stateFlag);
        }

        /// <summary>
        /// Writes the raw value of the first state with this flag; an unknown flag changes nothing.
        /// </summary>
        public void SetActiveState(Enum stateFlag)
        {
            var state = _states.Values.FirstOrDefault(deviceState => deviceState.Flag.Equals(stateFlag));
            if (state != null)
            {
                Value = state.Value;
            }
        }

        public IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags)
        {
            return _states.Values.Where(deviceState => !stateFlags.Any(stateFlag => deviceState.Flag.Equals(stateFlag))).Select(deviceState => deviceState.Flag);
        }

        public void AddState(DeviceState deviceState)
        {
            if (deviceState == null)
            {
                throw new ArgumentNullException(nameof(deviceState));
            }

            if (_states.ContainsKey(deviceState.Value))
            {
                throw new ArgumentException($"The state {deviceState.Title}:{deviceState.Value} was already added");
            }

            _states.Add(deviceState.Value, deviceState);
        }

        #endregion
    }
}
