using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

// Device model keys of the inputs' debounce filters (V_InputFilter): key n is that of the class of
// the same number, which the model attaches and the groups look up.

public interface IInputDebounceFilterParameter1 : ILongParameter
{
}

public interface IInputDebounceFilterParameter2 : ILongParameter
{
}

public interface IInputDebounceFilterParameter3 : ILongParameter
{
}

public interface IInputDebounceFilterParameter4 : ILongParameter
{
}

public interface IInputDebounceFilterParameter5 : ILongParameter
{
}

public interface IInputDebounceFilterParameter6 : ILongParameter
{
}

public interface IInputDebounceFilterParameter7 : ILongParameter
{
}

public interface IInputDebounceFilterParameter8 : ILongParameter
{
}

public interface IInputDebounceFilterParameter9 : ILongParameter
{
}

public interface IInputDebounceFilterParameter10 : ILongParameter
{
}

public interface IInputDebounceFilterParameter11 : ILongParameter
{
}

public interface IInputDebounceFilterParameter12 : ILongParameter
{
}

public interface IInputDebounceFilterParameter13 : ILongParameter
{
}

public interface IInputDebounceFilterParameter14 : ILongParameter
{
}

public interface IInputDebounceFilterParameter15 : ILongParameter
{
}

public interface IInputDebounceFilterParameter16 : ILongParameter
{
}
