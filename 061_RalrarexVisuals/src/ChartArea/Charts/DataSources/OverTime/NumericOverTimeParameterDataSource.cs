/*
 * Parameter data source whose timer ticks each emit one chart point: the current local time paired
 * with the parameter's scaled value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public sealed class NumericOverTimeParameterDataSource : OverTimeParameterDataSourceBase<INumericParameter>
{
    public NumericOverTimeParameterDataSource(INumericParameter numericParameter, Func<double, ITimer> timerFactory = null) : base(numericParameter, timerFactory)
    {
    }

    protected override void RaiseDataAddedEvent(object sender, ElapsedEventArgs args)
    {
        // The timer's event arguments are ignored; the point is stamped with DateTime.Now, not
        // with the tick time.
        RaiseDataAddedEvent(this, new List<OverTimeGraphData>
        {
            new(DateTime.Now, _parameter.GetScaledValueInsideLimitsOrNan())
        });
    }
}
