namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Values follow the CANopen object codes.
/// </summary>
public enum ObjectType
{
    Domain = 0x0002, //not supported in CANOpen DCF format
    Variable = 0x0007,
    Array = 0x0008,
    Record = 0x0009
}
