/*
 * Holds a command's name and whether running it changes other variables.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexCommand
    {
        string Name { get; }
        bool ModifiesOtherVariables { get; }
    }
}
