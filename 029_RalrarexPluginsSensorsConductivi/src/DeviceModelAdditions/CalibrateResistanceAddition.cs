/*
 * Registers resistance-calibration parameters and commands on the conductivity device model, and
 * builds a collection of eighteen float parameters that hold calibration values.
 * AttachParameterCollections fills DeviceModel.ResistanceCalibrationParameters through
 * AddResistanceCalibrationParameters, which loops over three levels and three sub-indices.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public class CalibrateResistanceAddition : ConductivityDeviceModelAdditionBase
    {
        /// <inheritdoc />
        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<ResistanceValueParameter>();
            DeviceModel.AttachParameter<ResistorRangeParameter>();
        }

        /// <inheritdoc />
        public override void AttachCommands()
        {
            DeviceModel.AttachCommand<CalibrateResistor1Command>();
            DeviceModel.AttachCommand<CalibrateResistor2Command>();
            DeviceModel.AttachCommand<CalibrateResistor3Command>();
            DeviceModel.AttachCommand<FinalizeCalibrateResistorCommand>();
        }

        /// <inheritdoc />
        public override void AttachParameterCollections()
        {
            DeviceModel.ResistanceCalibrationParameters = new ParameterCollection(AddResistanceCalibrationParameters());
        }

        private IEnumerable<IDeviceParameter> AddResistanceCalibrationParameters()
        {
            const string uncorrPrefix = "V_Res_Calibration_Uncorr_A";
            const string corrPrefix = "V_Res_Calibration_Corr_A";

            var parameters = new List<IDeviceParameter>();

            // Each level and sub-index pair adds an uncorrected parameter and then a corrected
            // one, so the list interleaves them. For example, level 2 with sub-index 3 gives
            // "V_Res_Calibration_Uncorr_A2" at sub-index 3, followed by
            // "V_Res_Calibration_Corr_A2" at sub-index 3. Three levels times three sub-indices
            // times two gives 18 entries.
            for (var resLevel = 1; resLevel <= 3; resLevel++)
            {
                for (var measIndex = 1; measIndex <= 3; measIndex++)
                {
                    parameters.Add(AddResistanceParameter(uncorrPrefix + resLevel, measIndex));
                    parameters.Add(AddResistanceParameter(corrPrefix + resLevel, measIndex));
                }
            }

            return parameters;
        }

        /// <summary>
        /// Every calibration value is created through DeviceModel.AddFloatParameter in scientific
        /// format with no unit; the id carries the level and the sub-index picks the measurement.
        /// </summary>
        private IDeviceParameter AddResistanceParameter(string id, int subIndex)
        {
            return DeviceModel.AddFloatParameter(id, subIndex, NumberFormat.Scientific, Unit.None);
        }
    }
}
