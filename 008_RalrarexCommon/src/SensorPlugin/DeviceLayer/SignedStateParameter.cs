/*
 * Maps the signed raw value of a device variable to registered DeviceState entries keyed by value,
 * falling back to DefaultDeviceState. Writes, made directly or through SetActiveState, are
 * accepted only for values listed in the variable item's configured value items. A write that
 * changes the value updates the variable and then calls WriteToDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class SignedStateParameter : DeviceParameter<ISensorVariable<long?>>, IStateParameter
    {
        private static readonly ILogger Logger = Common.Logging.Logger<StateParameter>.Create();
        /// <summary>
        /// Keyed by each state's raw value. AddState refuses a second state with the same value,
        /// but two states may still share a flag.
        /// </summary>
        private readonly Dictionary<long, DeviceState> _states = new Dictionary<long, DeviceState>();

        public SignedStateParameter(string variableId, int subIndex) : base(variableId, subIndex)
        {
        }

        public SignedStateParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }
        
        public DeviceState ActualDeviceState => _states.TryGetValue(Value, out var deviceState) 
            ? deviceState 
            : DefaultDeviceState;

        /// <summary>
        /// State reported while the raw value matches no registered state.
        /// </summary>
        public DeviceState DefaultDeviceState { get; set; }

        public string ActualStateTitle => ActualDeviceState?.Title ?? BasicParameterStates.Unknown.ToString();

        public Enum ActualStateFlag => ActualDeviceState?.Flag ?? BasicParameterStates.Unknown;

        public long Value
        {
            get => GetDeviceValue();
            set => SetDeviceValue(value);
        }

        public override object ValueObject
        {
            get => Value;
            // Goes through Value, so the value item check and the change check also apply to
            // object writes.
            set => Value = ObjectEx.TryConvertToInt64(value);
        }
        public bool IsStateActive(Enum stateFlag)
        {
            return ActualDeviceState?.Flag != null && ActualDeviceState.Flag.Equals(stateFlag);
        }

        public void SetActiveState(Enum stateFlag)
        {
            // If several states share the flag, the first one the dictionary yields is taken.
            var foundState = _states.Values.FirstOrDefault(deviceState => deviceState.Flag.Equals(stateFlag));
            if (foundState == null)
            {
                Logger.Error($"State {stateFlag} could not be set");
                // Falls back to writing -1, which takes effect only if -1 is among the variable's
                // configured value items; otherwise the write is logged and dropped.
                SetDeviceValue(-1);
                return;
            }

            SetDeviceValue(foundState.Value);
        }

        public IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags)
        {
            // For example, states with flags F1, F2 and F3 and a call with F2 yield F1 and F3;
            // with no arguments every flag is returned.
            return _states.Values.Where(deviceState => !stateFlags.Any(stateFlag => deviceState.Flag.Equals(stateFlag))).Select(deviceState => deviceState.Flag);
        }

        /// <summary>
        /// True when the raw value maps to no state and no default state is set.
        /// </summary>
        public bool IsStateUnknown()
        {
            return ActualDeviceState == null;
        }

        public IEnumerable<DeviceState> EnumDeviceStates()
        {
            return _states.Select(state => state.Value);
        }

        public void AddState(DeviceState deviceState)
        {
            if (deviceState == null)
            {
                throw new ArgumentNullException(nameof(deviceState));
            }

            if (_states.ContainsKey(deviceState.Value))
            {
                throw new ArgumentException($"The state {deviceState.Title}:{deviceState.Value}:{deviceState.Color} was already added");
            }

            _states.Add(deviceState.Value, deviceState);
        }

        protected override string GetValueName()
        {
            return nameof(Value);
        }

        private long GetDeviceValue()
        {
            // A missing variable or a null value reads as 0, which then maps to a state registered
            // for 0 if there is one.
            return Variable?.Value ?? 0;
        }

        private void SetDeviceValue(long value)
        {
            if (Variable == null)
            {
                return;
            }

            // Value items are matched on the string form, so -1 is matched as "-1"; any value the
            // variable's item does not list is refused.
            var isConfiguredValueItem = Variable.Item.ValueItems.Any(valueItem => valueItem.EqualsValue(value.ToString()));

            if (!isConfiguredValueItem)
            {
                Logger.Error("Value could not be set (out of ValueItems)");
                return;
            }

            // An unchanged value is not written again, so WriteToDevice runs only on a real
            // change.
            if (Variable.Value == value)
            {
                return;
            }

            Variable.Value = value;
            WriteToDevice();
        }
    }
}
