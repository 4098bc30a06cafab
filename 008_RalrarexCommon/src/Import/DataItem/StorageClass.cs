/*
 * Storage class of a value: undefined, volatile, or three non-volatile variants.
 */
namespace Ralrarex.Common.Import.DataItem
{
    public enum StorageClass
    {
        Undefined = 0,
        Volatile = 1,
        NonVolatile = 2,
        NonVolatileReset = 3,
        NonVolatileBuffered = 4,
    }
}
