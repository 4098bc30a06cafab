/*
 * Describes a ConfigBus command, fixed at construction: a command byte, an identifier byte,
 * optional parameter bytes and whether running it changes other variables.
 */
namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusCommand : IFlexCommand
    {
        public ConfigBusCommand(string name, byte command, byte commandIdentifier, bool modifiesOtherVariables, byte[]? parameters = null)
        {
            Name = name;
            Command = command;
            CommandIdentifier = commandIdentifier;
            ModifiesOtherVariables = modifiesOtherVariables;
            Parameters = parameters;
        }

        public string Name { get; }
        public byte Command { get; }
        public byte CommandIdentifier { get; }
        /// <summary>
        /// Null, not an empty array, when the constructor gets no parameters.
        /// </summary>
        public byte[]? Parameters { get; }
        public bool ModifiesOtherVariables { get; }
    }
}
