/*
 * Describes menu structure as data: a group ties a user menu and a condition to a mutable
 * collection of entries, and each entry pairs its identity with an integer index.
 */
using System.Reactive;
using System.Windows;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.IoLink.Reference;
using Ralrarex.Common.Resources;
using Condition = Ralrarex.Common.Import.IoLink.Reference.Condition;

namespace Ralrarex.Common.Import.IoLink.UserInterface
{
    public interface IMenuEntry : IIdentity
    {
        int EntryIndex { get; }
    }

    public interface IMenuGroup : IIdentity
    {
        UserMenu Menu { get; }
        Condition Condition { get; }
        ICollection<IMenuEntry> Entries { get; }
    }
}
