namespace Ralrarex.Common.Import.SignalRanges
{
    /// <summary>
    /// A display range of a signal, taken while the selector variable holds SelectorValue.
    /// </summary>
    public class CustomRange
    {
        public ulong? SelectorValue { get; set; }

        public object Min { get; set; }

        public object Max { get; set; }

        public string UnitText { get; set; }

        public bool AutoRange { get; set; }
    }
}
