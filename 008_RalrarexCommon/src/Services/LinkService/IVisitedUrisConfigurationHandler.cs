/*
 * Marks an item with visited state as visited and queries whether it was visited.
 */
namespace Ralrarex.Common.Services.LinkService
{
    public interface IVisitedUrisConfigurationHandler
    {
        void SetVisited(IHaveVisitedState link);
        bool WasVisited(IHaveVisitedState link);
    }
}
