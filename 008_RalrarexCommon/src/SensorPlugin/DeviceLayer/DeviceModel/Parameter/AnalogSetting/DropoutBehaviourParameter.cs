using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.AnalogSetting
{
    /// <summary>
    /// Output behaviour when the signal drops out, stored at sub-index 4 of the analog setting
    /// variable.
    /// </summary>
    public class DropoutBehaviourParameter : StateParameterDecoratorBase, IDropoutBehaviourParameter
    {
        public DropoutBehaviourParameter(StateParameter parameter) : base(parameter)
        {
        }

        public enum States
        {
            [Description("Last valid")]
            LastValid,
            Near,
            Far
        }

        /// <summary>
        /// It is built with an object initializer and adds no states, so the States enum is not
        /// linked to any device values here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<DropoutBehaviourParameter>
            {
                Id = "V_AnalogSetting",
                SubIndex = 4,
                Title = "Dropout behaviour"
            };
        }
    }
}
