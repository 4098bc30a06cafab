namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A sample of any value type; <see cref="ISample{T}"/> carries the value.
    /// </summary>
    public interface ISample
    {
    }
}
