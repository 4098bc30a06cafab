/*
 * Wraps a long-valued device parameter and supplies a builder that places it at sub-index 1 of
 * variable "V_AmplificationReceiver" with the title "Distance". The nested States enum names three
 * distance levels with readable labels.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range
{
    public class BeamRangeDistanceParameter : LongParameterDecoratorBase, IBeamRangeDistanceParameter
    {
        public BeamRangeDistanceParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<BeamRangeDistanceParameter>
            {
                Id = "V_AmplificationReceiver",
                SubIndex = 1,
                Title = "Distance"
            };
        }

        /// <summary>
        /// The members get C#'s implicit values 0, 1 and 2 in declared order, so reordering them
        /// changes their numbers. The Description attributes hold the display text.
        /// </summary>
        public enum States
        {
            [Description("Short Distance")]
            ShortDistance,
            [Description("Medium Distance")]
            MediumDistance,
            [Description("Long Distance")]
            LongDistance
        }
    }
}
