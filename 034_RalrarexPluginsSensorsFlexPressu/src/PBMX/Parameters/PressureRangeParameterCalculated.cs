/*
 * Builds the "Cell type" text from the range codification and the kind-of-pressure parameter. When
 * the base asks for a new value, the codification is looked up in the shared PressureRangeProvider
 * instance, and the entry's unit text sets this parameter's Unit. UnitChanged is then raised with
 * the new Unit. The result joins the range description, the unit text and the title of the current
 * pressure-kind state.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.PressureRange;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class PressureRangeParameterCalculated : CalculatedStringParameterDecoratorBase, IUnitProvidingParameter
    {
        public PressureRangeParameterCalculated(CalculatedStringParameter parameter) : base(parameter)
        {
            // Hooks the calculation into the wrapped parameter, so the base calls CalcValueFunc
            // whenever it recomputes.
            parameter.CalcValueFunc = CalcValueFunc;
            // Unit stays None until a range entry with a known unit text has been found.
            Unit = Unit.None;
        }

        public event EventHandler<UnitChangedEventArgs>? UnitChanged;
        public Unit Unit { get; set; }

        /// <summary>
        /// Reads its inputs through GetSourceParameter rather than through the argument collection,
        /// which is left unused.
        /// </summary>
        private string CalcValueFunc(ICollection<IDeviceParameter> arg)
        {
            var instance = PressureRangeProvider.GetInstance();
            PressureRangeParameter? sourceParameter = GetSourceParameter<PressureRangeParameter>();
            KindOfPressureParameter? pressureKindParameter = GetSourceParameter<KindOfPressureParameter>();
            // If no PressureRangeParameter source is found, null is passed as the codification.
            var pressureRangeInfo = instance.GetSensorTypeEntry(sourceParameter?.Value);
            // With no entry the result is an empty string, and neither Unit nor UnitChanged is
            // touched.
            if (pressureRangeInfo is null)
            {
                return "";
            }

            // A unit text outside these four cases leaves Unit at its previous value, yet
            // UnitChanged is still raised below.
            switch (pressureRangeInfo.Unit)
            {
                case "bar":
                    Unit = Unit.Bar;
                    break;
                case "psi":
                    Unit = Unit.Psi;
                    break;
                case "mbar":
                    Unit = Unit.Millibar;
                    break;
                case "mH2O":
                    Unit = Unit.MeterOfWater;
                    break;
            }

            UnitChanged?.Invoke(this, new UnitChangedEventArgs(Unit));
            // For example, an entry with description "0...10" and unit "bar" gives "0...10 bar. "
            // followed by the pressure-kind title; without that source the text ends after ". ".
            return $"{pressureRangeInfo.RangeDescription} {pressureRangeInfo.Unit}. {pressureKindParameter?.ActualStateTitle}";
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedStringParameterBuilder<PressureRangeParameterCalculated>()
                .WithVariableId("")
                .WithTitle("Cell type");
        }
    }
}
