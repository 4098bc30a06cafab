/*
 * Hands out sequential integer ids, starting at the given value.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class IncrementingIdGenerator : IIdGenerator
{
    private int _startValue;

    public IncrementingIdGenerator(int startValue = 0)
    {
        _startValue = startValue;
    }

    public int Next()
    {
        // Returns the current value, then increments: a start of 5 yields 5, then 6.
        return _startValue++;
    }
}
