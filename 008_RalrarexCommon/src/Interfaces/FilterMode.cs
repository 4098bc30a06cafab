/*
 * Two choices for what a filter does: Pass or Block.
 */
namespace Ralrarex.Common.Interfaces
{
    public enum FilterMode
    {
        Pass,
        Block
    }
}
