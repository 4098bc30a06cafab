/*
 * Groups FAQ entries under one topic name; AddFaqItem wraps each service FaqItem in a
 * FaqItemViewModel, copying its text and answer.
 */
using Ralrarex.Common.Services.FaqService;
using System.Collections.ObjectModel;

namespace Ralrarex.Ui.ViewModels;

public class FaqTopicViewModel
{
    public FaqTopicViewModel(string name)
    {
        Name = name;
    }

    public ObservableCollection<FaqItemViewModel> Items { get; } = new();
    public string Name { get; }

    public void AddFaqItem(FaqItem item)
    {
        Items.Add(new FaqItemViewModel(item.FaqText, item.Answer));
    }
}
