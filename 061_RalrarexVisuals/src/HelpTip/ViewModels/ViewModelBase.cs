/*
 * Common base for help tip view models. It supplies a 400 by 400 default size that subclasses may
 * override, plus settable content and id.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public abstract class ViewModelBase : IHelpTip
{
    public virtual int Width { get; set; } = 400;
    public virtual int Height { get; set; } = 400;

    public object Content { get; set; }

    public string Id { get; set; }
}
