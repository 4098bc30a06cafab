/*
 * Chooses between a CAN base frame (0) and an extended frame (1).
 */
namespace Ralrarex.Common.Devices.CanOpen.Pdo;

public enum CanFrameType : byte
{
    CanBaseFrame = 0,
    CanExtendedFrame = 1
}
