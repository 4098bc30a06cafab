/*
 * Adds concentration-table length parameters and value collections to the conductivity device
 * model, for either two or four tables as chosen in the constructor. Each table collection holds
 * 60 parameters under one variable id. By sub-index, they alternate between a conductivity float
 * and a concentration long.
 */
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public class ConcentrationTableAddition : ConductivityDeviceModelAdditionBase
    {
        public enum NumberOfTablesEnum
        {
            Two,
            Four,
        }

        public ConcentrationTableAddition(NumberOfTablesEnum numberOfTables)
        {
            NumberOfTables = numberOfTables;
        }

        /// <summary>
        /// Fixed at construction, and read by both AttachParameters and AttachParameterCollections.
        /// When it is Two, tables 3 and 4 get neither length parameters nor collections.
        /// </summary>
        public NumberOfTablesEnum NumberOfTables { get; }

        /// <inheritdoc />
        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<ConcentrationTable1LengthParameter>();
            DeviceModel.AttachParameter<ConcentrationTable2LengthParameter>();

            if (NumberOfTables == NumberOfTablesEnum.Four)
            {
                DeviceModel.AttachParameter<ConcentrationTable3LengthParameter>();
                DeviceModel.AttachParameter<ConcentrationTable4LengthParameter>();
            }
        }

        /// <inheritdoc />
        public override void AttachParameterCollections()
        {
            DeviceModel.ConcentrationTable1Parameters = new ParameterCollection(AddConcentrationTableParameters(1));
            DeviceModel.ConcentrationTable2Parameters = new ParameterCollection(AddConcentrationTableParameters(2));

            if (NumberOfTables == NumberOfTablesEnum.Four)
            {
                DeviceModel.ConcentrationTable3Parameters = new ParameterCollection(AddConcentrationTableParameters(3));
                DeviceModel.ConcentrationTable4Parameters = new ParameterCollection(AddConcentrationTableParameters(4));
            }
        }

        private IDeviceParameter[] AddConcentrationTableParameters(int tableIndex)
        {
            // Range(11, 60) yields sub-indices 11 through 70; odd ones become conductivity and
            // even ones concentration. So 11 and 12 form the first pair and 69 and 70 the last,
            // giving 30 pairs per table. For example, table 2 at sub-index 15 gives a conductivity
            // parameter "V_Conc_Table2" at sub-index 15.
            return Enumerable.Range(11, 60).Select(x =>
            {
                return MathNet.Numerics.Euclid.IsOdd(x)
                    ? AddConductivityParameter("V_Conc_Table" + tableIndex, x)
                    : AddConcentrationParameter("V_Conc_Table" + tableIndex, x);
            }).ToArray();
        }

        private IDeviceParameter AddConductivityParameter(string id, int subIndex)
        {
            // Conductivity entries are floats in microsiemens per centimetre, shown in scientific
            // format and limited to 0 through 2000.
            var param = DeviceModel.AddFloatParameter(id, subIndex, NumberFormat.Scientific, Unit.MicroSiemensPerCentimeter, 1000);
            param.Limiter = new NumericLimiter(0, 2000);
            return param;
        }

        private IDeviceParameter AddConcentrationParameter(string id, int subIndex)
        {
            // Concentration entries are longs shown with one decimal in percent and scaled by 0.1;
            // the 6553.5 upper limit equals 65535 times that 0.1.
            var param = DeviceModel.AddLongParameter(id, subIndex, NumberFormat.OneDecimal, Unit.Percentage, 0.1);
            param.Limiter = new NumericLimiter(0, 6553.5);
            return param;
        }
    }
}
