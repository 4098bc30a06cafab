using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    /// <summary>
    /// Shared output-type states. Derived classes can reuse the default device mapping from
    /// CreateStates.
    /// </summary>
    public abstract class SscOutputSettingsParameterBase : StateParameterDecoratorBase, ISscOutputSettingsParameter
    {
        public enum States
        {
            [Description("PNP")]
            Pnp = 0,

            [Description("NPN")]
            Npn = 1,

            [Description("Push-Pull")]
            PushPull = 2,

            Disabled = 3,

            [Description("Off")]
            Off = 4
        }

        protected SscOutputSettingsParameterBase(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Maps device values 0 to 3 one-to-one onto the enum. Off (4) gets no device value here,
        /// so it is never produced by this mapping.
        /// </summary>
        protected static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0, States.Pnp),
                new DeviceState(1, States.Npn),
                new DeviceState(2, States.PushPull),
                new DeviceState(3, States.Disabled)
            };
        }
    }
}
