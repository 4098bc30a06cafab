using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// The safety CRC tool, an outside program that computes the signatures of a safety device's
    /// configuration. Neither where it is installed nor its web page is in the code, so it counts as
    /// not installed and neither can be opened.
    /// </summary>
    public class CrcToolInfo : ICrcToolInfo
    {
        public bool IsInstalled => false;

        public void StartCrcTool() => throw new InvalidOperationException("The safety CRC tool is not installed.");

        public void OpenCrcToolWebPage() => throw new NotSupportedException("The web page of the safety CRC tool is not known.");
    }
}
