/*
 * Defines the AutoSet mode device parameter as a decorator over a long parameter. Its builder
 * binds it to variable V_AUTOSETMode and maps raw values 0 to 4 onto the States enum. The empty
 * interface serves as the parameter's key, and the Description attributes give each state a
 * readable label.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    /// <summary>
    /// Key of the AutoSet mode parameter.
    /// </summary>
    public interface IAutoSetModeParameter : ILongParameter
    {
    }

    public class AutoSetModeParameter : LongParameterDecoratorBase, IAutoSetModeParameter
    {
        public enum States
        {
            [Description("Light state")]
            Light,
            [Description("Dark state")]
            Dark,
            [Description("Midpoint")]
            Midpoint,
            [Description("Two point")]
            TwoPoint,
            [Description("Dynamic")]
            Dynamic,
        }

        //-------------------------------------------------------------------

		public AutoSetModeParameter(LongParameter parameter) : base(parameter)
		{
		}

		//-------------------------------------------------------------------

		public static IDeviceParameterBuilder GetBuilder()
		{
			// Raw values are assigned explicitly, so reordering the enum members leaves the device
			// values unchanged. For example, raw 3 maps to TwoPoint. Values outside 0 to 4 have no
			// state defined here.
			return new LongParameterBuilder<AutoSetModeParameter>()
				.WithVariableId("V_AUTOSETMode")
				.WithTitle("AutoSet mode")
				.WithState(0, States.Light)
				.WithState(1, States.Dark)
				.WithState(2, States.Midpoint)
				.WithState(3, States.TwoPoint)
				.WithState(4, States.Dynamic);
		}
    }
}
