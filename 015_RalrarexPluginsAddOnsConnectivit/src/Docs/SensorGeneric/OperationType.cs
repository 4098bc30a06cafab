/*
 * Operations a data format can permit: read or write.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public enum OperationType 
    {
        Read,
        Write
    }
}
