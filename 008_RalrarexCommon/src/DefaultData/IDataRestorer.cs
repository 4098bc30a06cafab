/*
 * Named, described operation that resets data asynchronously and accepts cancellation.
 */
namespace Ralrarex.Common.DefaultData
{
    public interface IDataRestorer
    {
        string? Name { get; }

        string? Description { get; }

        Task Reset(CancellationToken cancellationToken);
    }
}
