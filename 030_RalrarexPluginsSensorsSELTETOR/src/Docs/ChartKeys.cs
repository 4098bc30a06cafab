/*
 * Enumerates thirteen keys. The six process-value keys carry both a Title and a Description
 * attribute, while the first seven keys carry neither attribute.
 */
using System.ComponentModel;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs;

public enum ChartKeys
{
    Ssc1Binary,
    Ssc2Binary,
    AlarmBit,
    QualityBit,
    AnalogOutputConfig,
    SensorAdjustment,
    PhysicalInputSignal,
    [Title("Process Value")] [Description("Process value")] ProcessValue,
    [Title("Min. Process Value")] [Description("Min. process value")] MinProcessValue,
    [Title("Max. Process Value")] [Description("Max. process value")] MaxProcessValue,
    [Title("Peak-Peak Process Value")] [Description("Peak-Peak process value")] PeakPeakProcessValue,
    [Title("S&H Process Value")] [Description("S&H process value")] SampleAndHoldProcessValue,
    [Title("S&H Delta Process Value")] [Description("S&H Delta process value")] SampleAndHoldDeltaProcessValue
}
