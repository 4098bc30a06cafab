using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

// Device model keys of the inputs' logic inversion (V_InvertInput): key n is that of the class of
// the same number, which the model attaches and the groups look up.

public interface IInvertInputLogicParameter1 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter2 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter3 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter4 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter5 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter6 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter7 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter8 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter9 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter10 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter11 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter12 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter13 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter14 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter15 : IBooleanParameter
{
}

public interface IInvertInputLogicParameter16 : IBooleanParameter
{
}
