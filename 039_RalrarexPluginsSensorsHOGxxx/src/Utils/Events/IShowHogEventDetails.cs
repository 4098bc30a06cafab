/*
 * Declares one operation that shows the details for a given event status code.
 */
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events
{
    public interface IShowHogEventDetails
    {
        public void ShowDetails(EventStatusCode statusCode);
    }
}
