/*
 * Range info for octet strings, holding only the fixed length taken from the item.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class OctetStringRangeInfo : RangeInfo
    {
        public OctetStringRangeInfo(int length)
        {
            Length = length;
        }

        public int Length { get; }
    }
}
