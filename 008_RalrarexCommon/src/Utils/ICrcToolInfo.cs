/*
 * Reports whether the CRC tool is installed, starts it, or opens its web page.
 */
namespace Ralrarex.Common.Utils
{
    public interface ICrcToolInfo
    {
        bool IsInstalled { get; }

        void StartCrcTool();

        void OpenCrcToolWebPage();
    }
}
