/*
 * A long parameter extended with a settable string Id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.LanneRens;

public interface IChartRangeDefiningParameter : ILongParameter {
    string Id { get; set; }
}
