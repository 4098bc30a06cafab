/*
 * Plots a long parameter's state flag as 0 or 1 against the local clock time, leaving timing to
 * the base class, which receives the parameter and the optional timer factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

public class BinaryOverTimeParameterDataSource : OverTimeParameterDataSourceBase<ILongParameter>
{
    private readonly Func<Enum, bool> _stateInterpretationFunc;

    public BinaryOverTimeParameterDataSource(ILongParameter stateParameter, Func<Enum, bool> stateInterpretationFunc,
        Func<double, Common.Utils.ITimer> timerFactory = null)
        : base(stateParameter, timerFactory)
    {
        _stateInterpretationFunc = stateInterpretationFunc;
    }

    protected override void RaiseDataAddedEvent(object sender, Common.Utils.ElapsedEventArgs args)
    {
        // Each call yields exactly one point; a predicate result of true gives 0 and false gives
        // 1.
        RaiseDataAddedEvent(this, new List<OverTimeGraphData> { new(DateTime.Now, _stateInterpretationFunc.Invoke(_parameter.ActualStateFlag) ? 0 : 1) });
    }
}
