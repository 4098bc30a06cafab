using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

// Device model keys of the outputs' fail-safe behaviour (V_FailSafeBehavior), one a channel (sub-
// index n of the variable its class reads), by which the model attaches and the groups find them.

public interface IOutputFailsafeBehaviorParameter1 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter2 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter3 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter4 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter5 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter6 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter7 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter8 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter9 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter10 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter11 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter12 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter13 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter14 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter15 : ILongParameter
{
}

public interface IOutputFailsafeBehaviorParameter16 : ILongParameter
{
}
