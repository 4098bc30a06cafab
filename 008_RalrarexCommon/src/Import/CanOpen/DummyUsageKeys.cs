/*
 * Name of the DummyUsage section in a CANopen description file.
 */
namespace Ralrarex.Common.Import.CanOpen;

public static class DummyUsageKeys
{
    public const string SectionName = "DummyUsage";
}
