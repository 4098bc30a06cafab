/*
 * Two-valued answer: whether a refresh is needed or not.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex
{
    public enum RefreshNeeded
    {
        No,
        Yes,
    }
}
