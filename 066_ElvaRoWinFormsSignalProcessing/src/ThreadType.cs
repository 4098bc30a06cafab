using System.ComponentModel;
using System.Threading;

namespace ElvaRo.WinForms.SignalProcessing
{
    /// <summary>
    /// Threading type.
    /// </summary>
    [Description("Threading type.")]
    public enum ThreadType
    {
        /// <summary>
        /// Thread used for data generation.
        /// </summary>
        Thread,
        /// <summary>
        /// Timer used for data generation.
        /// </summary>
        Timer
    }
}
