/*
 * Receives a tab item, passed in through SetTab.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IDependOnSelectedTab
    {
        void SetTab(ITabItem tab);
    }
}
