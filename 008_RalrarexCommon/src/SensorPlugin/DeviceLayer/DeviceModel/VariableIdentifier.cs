namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    /// <summary>
    /// IODD ids of the device variables that several parameters read; each constant is the id
    /// itself.
    /// </summary>
    public static class VariableIdentifier
    {
        public const string V_3PointGraph = "V_3PointGraph";
        public const string V_DeviceAccessLocks = "V_DeviceAccessLocks";
        public const string V_MeasurementValues = "V_MeasurementValues";
        public const string V_NumberTarings = "V_NumberTarings";
        public const string V_OperationTime = "V_OperationTime";
        public const string V_PowerSupplyVoltageLifetimeHistogram = "V_PowerSupplyVoltageLifetimeHistogram";
        public const string V_PV1 = "V_PV1";
        public const string V_PV_DisruptionFilter = "V_PV_DisruptionFilter";
        public const string V_UnitSelection = "V_UnitSelection";
    }
}
