/*
 * Item exposing only the read-only text it displays.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public interface IMessageItem
    {
        string Text { get; }
    }
}
