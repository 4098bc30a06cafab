/*
 * Describes a tree root with one command that expands or collapses everything, plus two flags.
 */
using System.Windows.Input;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IRootExpandable
    {
        ICommand ExpandCollapseAll { get; }

        bool ExpandCollapseButtonNecessary { get; set; }

        bool IsAllExpanded { get; set; }
    }
}
