/*
 * Four timebase codes numbered 0 to 3, the last of which is Reserved.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum Timebase
{
    Timebase100 = 0,
    Timebase400 = 1,
    Timebase1600 = 2,
    Reserved = 3
}
