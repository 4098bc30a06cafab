namespace Ralrarex.Common.Services.ManualService
{
    /// <summary>
    /// A manual: its title and where it is opened from.
    /// </summary>
    public class ManualItem
    {
        public string Title { get; set; }

        public string Url { get; set; }
    }
}
