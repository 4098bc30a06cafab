using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis;

// Device model keys of the outputs' short circuit detection (V_DigitalOutputDiag; keys 6 to 9 stand
// beside their classes): key n is that of the class of the same number, which the model attaches
// and the groups look up.

public interface IShortCircuitDetectionParameter1 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter2 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter3 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter4 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter5 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter10 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter11 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter12 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter13 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter14 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter15 : IBooleanParameter
{
}

public interface IShortCircuitDetectionParameter16 : IBooleanParameter
{
}
