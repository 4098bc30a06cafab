/*
 * An LSS slave is either Waiting or in Configuration.
 */
namespace Ralrarex.Common.Devices.CanOpen.Lss;

public enum LssSlaveState
{
    Waiting,
    Configuration
}
