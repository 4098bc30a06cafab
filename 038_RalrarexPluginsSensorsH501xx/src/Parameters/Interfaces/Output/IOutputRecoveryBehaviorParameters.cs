using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Interfaces.Output;

// Device model keys of the outputs' short circuit recovery (V_SCRecoveryBehavior): key n is that of
// the class of the same number, which the model attaches and the groups look up.

public interface IOutputRecoveryBehaviorParameter1 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter2 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter3 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter4 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter5 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter6 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter7 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter8 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter9 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter10 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter11 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter12 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter13 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter14 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter15 : IBooleanParameter
{
}

public interface IOutputRecoveryBehaviorParameter16 : IBooleanParameter
{
}
