using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

// Device model keys of the inputs' signal extensions (V_SignalExtension): key n is that of the
// class of the same number, which the model attaches and the groups look up.

public interface IInputSignalExtensionParameter1 : ILongParameter
{
}

public interface IInputSignalExtensionParameter2 : ILongParameter
{
}

public interface IInputSignalExtensionParameter3 : ILongParameter
{
}

public interface IInputSignalExtensionParameter4 : ILongParameter
{
}

public interface IInputSignalExtensionParameter5 : ILongParameter
{
}

public interface IInputSignalExtensionParameter6 : ILongParameter
{
}

public interface IInputSignalExtensionParameter7 : ILongParameter
{
}

public interface IInputSignalExtensionParameter8 : ILongParameter
{
}

public interface IInputSignalExtensionParameter9 : ILongParameter
{
}

public interface IInputSignalExtensionParameter10 : ILongParameter
{
}

public interface IInputSignalExtensionParameter11 : ILongParameter
{
}

public interface IInputSignalExtensionParameter12 : ILongParameter
{
}

public interface IInputSignalExtensionParameter13 : ILongParameter
{
}

public interface IInputSignalExtensionParameter14 : ILongParameter
{
}

public interface IInputSignalExtensionParameter15 : ILongParameter
{
}

public interface IInputSignalExtensionParameter16 : ILongParameter
{
}
