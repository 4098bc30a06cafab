/*
 * Three base value ranges; none has an explicit value, so they number 0 to 2.
 */
namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
    public enum RtdBaseValueRange
    {
        BaseValue25To100,
        BaseValue101To500,
        BaseValue501To1000
    }
}
