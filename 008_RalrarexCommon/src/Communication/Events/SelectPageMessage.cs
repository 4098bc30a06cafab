using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Asks the main screen to show this page for the current item.
    /// </summary>
    public class SelectPageMessage
    {
        public SelectPageMessage(IPage page)
        {
            Page = page;
        }

        public IPage Page { get; }
    }
}
