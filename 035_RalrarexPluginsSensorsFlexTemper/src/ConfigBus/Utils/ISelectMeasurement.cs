/*
 * Exposes the currently active measurement as an Enum and signals selection changes.
 */
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public interface ISelectMeasurement
    {
        event EventHandler MeasurementSelectionChanged;

        Enum GetActiveMeasurement();
    }
}
