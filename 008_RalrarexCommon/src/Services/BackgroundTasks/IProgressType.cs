namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// Marks a progress report of a background task that a notification can show.
    /// </summary>
    public interface IProgressType
    {
    }
}
