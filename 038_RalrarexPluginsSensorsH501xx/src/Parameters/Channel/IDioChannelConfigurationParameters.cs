using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

// Device model keys of the channels' configuration (V_ChannelConfig; keys 1 and 10 to 12 stand
// beside their classes): key n is that of the class of the same number, which the model attaches
// and the groups look up.

public interface IDioChannelConfigurationParameter2 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter3 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter4 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter5 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter6 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter7 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter8 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter9 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter13 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter14 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter15 : ILongParameter
{
}

public interface IDioChannelConfigurationParameter16 : ILongParameter
{
}
