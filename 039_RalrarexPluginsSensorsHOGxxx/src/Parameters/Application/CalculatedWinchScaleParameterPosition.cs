/*
 * Supplies the factor for a winch position value. The constructor installs CalcFactorFunc on the
 * wrapped parameter. Each call scans the source parameters for a winch-presence parameter and two
 * circumference-unit parameters. The winch state then selects one circumference parameter, and its
 * inch setting decides between an inch conversion factor and 1.
 */
using System.Collections.Generic;
using Ralrarex.Common.Sdl;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public class CalculatedWinchScaleParameterPosition : CalculatedFloatParameterDecoratorBase, IFactorProvidingParameter
    {
        private const float InchFactor = 0.0393701f; // 1mm = 0.0393701 inch

        public CalculatedWinchScaleParameterPosition(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcFactorFunc = CalcFactorFunc;
        }

        /// <summary>
        /// Keeps the last match of each of the three types found in sourceParameters, because a
        /// later item of the same type overwrites an earlier one.
        /// </summary>
        private double CalcFactorFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            HasWinchParameter hasWinchParameter = null;
            WinchCircumferenceUnitParameter winchCircumferenceUnitParameter = null;
            LinearWinchCircumferenceUnitParameter linearWinchCircumferenceUnitParameter = null;
            foreach (IDeviceParameter deviceParameter in sourceParameters)
            {
                if (deviceParameter is HasWinchParameter tmpHasWinchParameter)
                {
                    hasWinchParameter = tmpHasWinchParameter;
                    // The continue stops an item matched here from also being tested against the
                    // types checked below.
                    continue;
                }

                if (deviceParameter is WinchCircumferenceUnitParameter tmpWinchCircumferenceUnitParameter)
                {
                    winchCircumferenceUnitParameter = tmpWinchCircumferenceUnitParameter;
                    continue;
                }

                if (deviceParameter is LinearWinchCircumferenceUnitParameter tmpLinearWinchCircumferenceUnitParameter)
                {
                    linearWinchCircumferenceUnitParameter = tmpLinearWinchCircumferenceUnitParameter;
                }
            }

            // With no HasWinchParameter among the sources, the factor is the neutral value 1.
            if (hasWinchParameter is null)
            {
                return 1.0f;
            }
            
            // Each winch state reads its own circumference parameter type, so WithLinearWinch uses
            // the linear one. Any other state skips the switch and returns 1 below.
            switch (hasWinchParameter.ActualStateFlag)
            {
                case HasWinchParameter.States.WithWinch:
                    return GetWinchFactor(winchCircumferenceUnitParameter);
                case HasWinchParameter.States.WithLinearWinch:
                    return GetWinchFactor(linearWinchCircumferenceUnitParameter);
            }

            return 1.0f;
        }

        /// <summary>
        /// Returns the inch constant, widened to double, when the parameter reports inch as active,
        /// and 1 otherwise. Multiplying 100 mm by the constant gives 3.93701.
        /// </summary>
        private double GetWinchFactor(IWinchCircumferenceParameterBase winchCircumferenceUnitParameter)
        {
            return winchCircumferenceUnitParameter.UnitIsInchActive() ? InchFactor : 1.0f;
        }

        /// <summary>
        /// Returns the builder that creates this decorator around a calculated float parameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<CalculatedWinchScaleParameterPosition>();
        }
    }
}
