namespace Ralrarex.Common.Import.CanOpen
{
    /// <summary>
    /// Convert value to a different format. Used by default value to transform value before copy into Variable class.
    /// This conversion based on NodeID or other device capability (Profile)
    /// </summary>
    public interface IValueFunction
    {
        /// <summary>
        /// Untyped entry point, for callers that do not know the value types.
        /// </summary>
        object GetValue(object parameter);

    }
    public interface IValueFunction<in TIn, out TOut> : IValueFunction
    {
        TOut GetValue(TIn parameter);
    }
}
