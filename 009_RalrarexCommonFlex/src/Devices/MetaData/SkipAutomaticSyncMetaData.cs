using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    /// <summary>
    /// Marks a variable that is left out of the automatic synchronisation (read on demand only).
    /// </summary>
    public class SkipAutomaticSyncMetaData : IMetaData<bool>
    {
        public SkipAutomaticSyncMetaData(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }
}
