namespace Ralrarex.Common.Utils
{
    /// <summary>
    ///     Terminations for strings.
    /// </summary>
    public enum StringTermination
    {
        /// <summary>
        /// ProtocolDefault leaves termination to the protocol's own rule.
        /// </summary>
        ProtocolDefault,
        NullTerminated,
        /// <summary>
        /// A shorter text gets one terminating zero before the field is filled up.
        /// </summary>
        PreFillUpOnly
    }
}
