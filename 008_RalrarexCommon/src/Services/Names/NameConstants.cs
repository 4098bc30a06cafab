/*
 * Holds the prefix string for name ids as a compile-time constant.
 */
namespace Ralrarex.Common.Services.Names
{
    public static class NameConstants
    {
        public const string NameIdPrefix = "@$_";
    }
}
