/*
 * Adds the long-specific members, namely the raw Value and the device-state queries, to the
 * numeric decorator, and forwards each one to the wrapped CalculatedLongParameter, which holds the
 * state table.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    /// <summary>
    /// Base of the typed calculated long parameters.
    /// </summary>
    public abstract class CalculatedLongParameterDecoratorBase : CalculatedNumericParameterDecoratorBase<CalculatedLongParameter>, ILongParameter
    {
        protected CalculatedLongParameterDecoratorBase(CalculatedLongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// With the shown CalculatedLongParameter, raw = round((scaled − Offset) / Factor), or 0
        /// when scaled is NaN: offset 10, factor 0.5 and scaled 12.3 give 4.6, which reads as 5,
        /// and writing 5 sets scaled to 12.5.
        /// </summary>
        public long Value
        {
            get => Parameter.Value;
            set => Parameter.Value = value;
        }

        public List<SingleValueBase> ValueItems => Parameter.ValueItems;

        public DeviceState DefaultDeviceState
        {
            get => Parameter.DefaultDeviceState;
            set => Parameter.DefaultDeviceState = value;
        }

        public DeviceState ActualDeviceState => Parameter.ActualDeviceState;

        public string ActualStateTitle => Parameter.ActualStateTitle;

        public Enum ActualStateFlag => Parameter.ActualStateFlag;

        public IEnumerable<DeviceState> EnumDeviceStates() => Parameter.EnumDeviceStates();

        public bool IsStateUnknown() => Parameter.IsStateUnknown();

        public bool IsStateActive(Enum stateFlag) => Parameter.IsStateActive(stateFlag);

        public void SetActiveState(Enum stateFlag) => Parameter.SetActiveState(stateFlag);

        public IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags) => Parameter.GetAssignedStateFlagsExcept(stateFlags);

        /// <summary>
        /// With the shown base, a null state, or a second state with a raw value already in the
        /// table, throws.
        /// </summary>
        public void AddState(DeviceState deviceState) => Parameter.AddState(deviceState);
    }
}
