namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    /// <summary>
    /// A ModBus function sent as a command, e.g. a factory reset; its data bytes go after the
    /// function code (and sub code).
    /// </summary>
    public class ModBusCommand : IFlexCommand
    {
        public string Name { get; set; }
        public bool ModifiesOtherVariables { get; set; }
        public byte FunctionCode { get; set; }
        public byte? SubFunctionCode { get; set; }
        public byte[]? Data { get; set; }
        public byte? ExpectedResponseLength { get; set; }
    }
}
