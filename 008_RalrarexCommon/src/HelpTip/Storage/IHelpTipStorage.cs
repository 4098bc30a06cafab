/*
 * A help tip storage location with a settable path and a read-only id.
 */
using Ralrarex.Common.HelpTip.Source;

namespace Ralrarex.Common.HelpTip.Storage
{
    public interface IHelpTipStorage
    {
        string Path { get; set; }

        string Id { get; }
    }
}
