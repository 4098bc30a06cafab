/*
 * Wraps the device's cell-type code as a parameter with named states and keeps
 * CellLimitsInMilliBar, the cell's range in millibar, in step with it. The constructor subscribes
 * to ValueChanged, and on each change the handler maps the current state to a new limiter. Dispose
 * removes that subscription before disposing the base. CellTypeLimitsParameterCalculated and
 * CellTypeStringParameterCalculated read the limiter and the state title, so their results depend
 * on at least one value change having occurred.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [LongWithStates]

    /// <summary>
    /// <see cref="LongParameter"/> with states
    /// </summary>
    public class CellTypeParameter : LongParameterDecoratorBase
    {
        #region [States Definition]

        /// <summary>
        /// States enumeration
        /// </summary>
        public enum States : int
        {
            /// <summary>
            /// Codes 0x01 to 0x07 are cells rated in bar and 0x81 to 0x87 are cells rated in psi.
            /// The handler below has a case for every member, and a new member without one would
            /// get a 0..0 range.
            /// </summary>
            [Description("0.0 .. 0.345 Bar")]
            Type1 = 0x01,
            [Description("-1.0 .. 1.0 Bar")]
            Type2 = 0x02,
            [Description("-1.0 .. 5.0 Bar")]
            Type3 = 0x03,
            [Description("-1.0 .. 20.0 Bar")]
            Type4 = 0x04,
            [Description("-1.0 .. 34.0 Bar")]
            Type5 = 0x05,
            [Description("-1.0 .. 68.0 Bar")]
            Type6 = 0x06,
            [Description("-1.0 .. 400.0 Bar")]
            Type7 = 0x07,
            [Description("0.0 .. 5.0 psi")]
            Type129 = 0x81,
            [Description("-15.0 .. 15.0 psi")]
            Type130 = 0x82,
            [Description("-15.0 .. 70.0 psi")]
            Type131 = 0x83,
            [Description("-15.0 .. 300.0 psi")]
            Type132 = 0x84,
            [Description("-15.0 .. 500.0 psi")]
            Type133 = 0x85,
            [Description("-15.0 .. 1000.0 psi")]
            Type134 = 0x86,
            [Description("-15.0 .. 5800.0 psi")]
            Type135 = 0x87
        }


        #endregion [States Definition]

        #region [Public Methods]

        /// <summary>
        /// The handler is attached here, so limits exist only after the first ValueChanged event.
        /// </summary>
        public CellTypeParameter(LongParameter parameter) : base(parameter) { ValueChanged += CellTypeParameter_ValueChanged; }

        /// <summary>
        /// Null until the first value change, then replaced with a new limiter on each change.
        /// </summary>
        public NumericLimiter CellLimitsInMilliBar { get; set; }

        /// <summary>
        /// Detaches the handler subscribed in the constructor before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ValueChanged -= CellTypeParameter_ValueChanged;
            base.Dispose();
        }

        private void CellTypeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Both start at 0, so a flag that is not a States member leaves a 0..0 limiter, which
            // CellPressureMinCalculatedFloatParameter opens to an unbounded range.
            double Min = 0;
            double Max = 0;
            if (ActualStateFlag is States state)
            {
                switch (state)
                {
                    // For bar cells the limits are the Description range times 1000, so Type4,
                    // -1.0 to 20.0 bar, gives -1000 to 20000 mbar.
                    case States.Type1:
                        Min = 0.0;
                        Max = 345.0;
                        break;
                    case States.Type2:
                        Min = -1000;
                        Max = 1000;
                        break;
                    case States.Type3:
                        Min = -1000;
                        Max = 5 * 1000;
                        break;
                    case States.Type4:
                        Min = -1000;
                        Max = 20 * 1000;
                        break;
                    case States.Type5:
                        Min = -1000;
                        Max = 34 * 1000;
                        break;
                    case States.Type6:
                        Min = -1000;
                        Max = 68 * 1000;
                        break;
                    case States.Type7:
                        Min = -1000;
                        Max = 400 * 1000;
                        break;
                    // For psi cells the Description range is written in thousandths of a psi and
                    // multiplied by 0.0689476, which yields millibar. Type131, -15 to 70 psi,
                    // gives -1034.214 to 4826.332 mbar.
                    case States.Type129:
                        Min = PsiToBar(0.0);
                        Max = PsiToBar(5000);
                        break;
                    case States.Type130:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(15 * 1000);
                        break;
                    case States.Type131:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(70 * 1000);
                        break;
                    case States.Type132:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(300 * 1000);
                        break;
                    case States.Type133:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(500 * 1000);
                        break;
                    case States.Type134:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(1000 * 1000);
                        break;
                    case States.Type135:
                        Min = PsiToBar(-15 * 1000);
                        Max = PsiToBar(5.8 * 1000 * 1000);
                        break;
                }
            }
            CellLimitsInMilliBar = new NumericLimiter(Min, Max);
            return;

        }

        /// <summary>
        /// Multiplies by bar per psi, so with thousandths of a psi passed in, the result is in
        /// millibar. CellTypeStringParameterCalculated divides by the matching 68.9476 mbar per psi
        /// to convert back.
        /// </summary>
        private double PsiToBar(double value)
        {
            return value * 0.0689476;
        }

        /// <summary>
        /// Registers the parameter under the variable id "Cell type" and attaches the States enum
        /// whose members the handler switches on.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<CellTypeParameter>().WithVariableId("Cell type").WithTitle("Cell type").WithStates<States>();
        }

        #endregion [Public Methods]
    }

    #endregion [LongWithStates]


    #endregion [Values]

    #endregion public classes
}
