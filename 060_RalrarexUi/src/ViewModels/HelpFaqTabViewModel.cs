/*
 * Provides the FAQs tab. It builds its topics from the FAQ service only when FaqTopics is first
 * read, and selects the first topic at that point.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.FaqService;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Ralrarex.Ui.ViewModels;

public sealed class HelpFaqTabViewModel : Screen, ITabItem, IHelpFaqDialog
{
    private readonly IFaqService _faqService;
    private FaqTopicViewModel _selectedFaqTopic;
    private ObservableCollection<FaqTopicViewModel> _faqTopics;

    public HelpFaqTabViewModel(IFaqService faqService)
    {
        DisplayName = "FAQs";
        _faqService = faqService;
    }

    public ObservableCollection<FaqTopicViewModel> FaqTopics
    {
        get
        {
            LazyInitializeFaqViewModels();
            return _faqTopics;
        }
    }

    public FaqTopicViewModel SelectedFaqTopic
    {
        get => _selectedFaqTopic;
        set => Set(ref _selectedFaqTopic, value);
    }

    private void LazyInitializeFaqViewModels()
    {
        // Later reads return the same collection, so changes in the service after the first read
        // are not picked up.
        if (_faqTopics != null)
        {
            return;
        }

        _faqTopics = new ObservableCollection<FaqTopicViewModel>();

        // ToList takes a snapshot of the groups before iterating; each group becomes one topic
        // named by its GroupCategory.
        foreach (var faqGroup in _faqService.FaqGroups.ToList())
        {
            var vm = new FaqTopicViewModel(faqGroup.GroupCategory);
            foreach (var faq in faqGroup.Faqs)
            {
                vm.AddFaqItem(faq);
            }
            _faqTopics.Add(vm);
        }

        // Stays null when the service has no groups.
        SelectedFaqTopic = _faqTopics.FirstOrDefault();
    }
}
