/*
 * Passes the wrapped long parameter straight to the decorator base and holds the enum of source
 * choices that derived parameters use as state labels.
 */
using System.ComponentModel;

using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class SscConductivitySourceParameterBase : LongParameterDecoratorBase
{
    public SscConductivitySourceParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    public enum ConductivityStates
    {
        Conductivity = 0,
        Concentration = 1,
        Temperature = 2,

        /// <summary>
        /// This is the only member with a Description, and its text joins the two choices with a
        /// slash.
        /// </summary>
        [Description("Conductivity/Concentration")]
        ConductivityOrConcentration = 3
    }

}
