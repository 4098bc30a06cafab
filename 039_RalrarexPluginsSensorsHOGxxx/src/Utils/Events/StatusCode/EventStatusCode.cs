namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

/// <summary>
/// The status code of a logged event: its category flags and kind (bits 16 to 23) and the flags
/// of its category's details (bits 0 to 15). The details are those of the first category flag
/// set, in the order info, position, application environment.
/// </summary>
public class EventStatusCode
{
    public EventStatusCode(uint code)
    {
        EventCategory = new EventCategory(code >> 16);
        var details = (ushort)code;
        EventDetailedInfo = EventCategory.Info ? new InfoCategoryDetails(details)
            : EventCategory.Position0 || EventCategory.Position1 ? new Position10CategoryDetails(details)
            : EventCategory.ApplicationEnvironment ? new ApplicationEnvironmentCategoryDetails(details)
            : null;
    }

    public EventCategory EventCategory { get; }

    /// <summary>
    /// An InfoCategoryDetails, Position10CategoryDetails or ApplicationEnvironmentCategoryDetails;
    /// null when no category flag is set.
    /// </summary>
    public object EventDetailedInfo { get; }
}
