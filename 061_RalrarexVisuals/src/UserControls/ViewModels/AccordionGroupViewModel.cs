/*
 * Adds the IAccordionGroupViewModel marker to a group view model, so the accordion template can be
 * chosen for it; content and title pass unchanged to the base class.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class AccordionGroupViewModel<T> : GroupViewModel<T>, IAccordionGroupViewModel where T : INotifyPropertyChanged
    {
        public AccordionGroupViewModel(T groupContent, string title)
            : base(groupContent, title)
        {
        }
    }
}
