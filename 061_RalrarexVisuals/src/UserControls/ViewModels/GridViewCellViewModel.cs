/*
 * Holds one grid cell's content, raising a change notification when it is replaced, and the
 * resource key that the template selector uses to find the cell's control template.
 */
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels;

public class GridViewCellViewModel : PropertyChangedBase
{
    protected object _content;

    public GridViewCellViewModel(object content, string templateKey)
    {
        Content = content;
        TemplateKey = templateKey;
    }

    public virtual object Content
    {
        get => _content;
        set
        {
            _content = value;
            NotifyOfPropertyChange(() => Content);
        }
    }

    public string TemplateKey { get; protected set; }
}
