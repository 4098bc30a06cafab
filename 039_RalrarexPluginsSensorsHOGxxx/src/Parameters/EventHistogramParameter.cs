/*
 * Splits an octet-string device value into four consecutive 16-byte histogram blocks and turns
 * each byte into a labelled chart entry. Each public getter passes its block's start offset to
 * GetHistogramEntries. That method casts each byte's offset to the event enum, so the enum
 * numbering must follow the byte layout. GetBuilder registers the parameter for polling every 2000
 * ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;
using Ralrarex.Visuals.ChartArea.Charts.Data;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class EventHistogramParameter(OctetStringParameter parameter) : OctetStringParameterDecoratorBase(parameter), IEventHistogramParameter
{
    private const int Pos0Index = 0;
    /// <summary>
    /// Each block is 16 bytes, so the offsets are 0, 16, 32 and 48; Pos1Index also serves as the
    /// block length below.
    /// </summary>
    private const int Pos1Index = Pos0Index + 16;
    private const int EnvIndex = Pos1Index + 16;
    private const int InfoIndex = EnvIndex + 16;

    public IEnumerable<HistogramEntry> GetPos0Entries()
    {
        return GetHistogramEntries(Pos0Index);
    }

    public IEnumerable<HistogramEntry> GetPos1Entries()
    {
        return GetHistogramEntries(Pos1Index);
    }

    public IEnumerable<HistogramEntry> GetEnvEntries()
    {
        return GetHistogramEntries(EnvIndex);
    }

    public IEnumerable<HistogramEntry> GetInfoEntries()
    {
        return GetHistogramEntries(InfoIndex);
    }

    public IEnumerable<HistogramEntry> GetHistogramEntries(int index)
    {
        var entries = new List<HistogramEntry>();

        // For EnvIndex 32 the value needs at least 48 bytes, otherwise an empty list is returned
        // rather than a partial block.
        if (Value == null || Value.Length < index + Pos1Index)
        {
            return entries;
        }

        for (int i = index; i < index + Pos1Index; i++)
        {
            var e = (HistogramEvent)i;
            // Offsets whose enum name contains "Reserved" are skipped, so a block can yield fewer
            // than 16 entries.
            if (e.ToString().Contains("Reserved"))
            {
                continue;
            }

            entries.Add(new HistogramEntry(e.GetDescription(), Value[i]));
        }

        return entries;
    }

    public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
    {
        return new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.OctetStringParameterBuilder<EventHistogramParameter>()
            .WithVariableId("SDL_DID_EVENT_HISTOGRAM")
            .WithUpdateIntervalMs(2000);
    }
}
