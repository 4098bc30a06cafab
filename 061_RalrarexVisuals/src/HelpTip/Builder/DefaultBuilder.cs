using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.HelpTip.Source;
using Ralrarex.Visuals.HelpTip.ViewModels;

namespace Ralrarex.Visuals.HelpTip.Builder;

/// <summary>
/// Builds a help tip view model from a description: each element becomes the view model of its
/// content type, laid out by the base type (Single: the first element; Col and Table: one column; Row and
/// TwoColumnRow: two columns side by side) and sized by the help tip size. An id is looked up in the
/// first source that holds it.
/// </summary>
public class DefaultBuilder : IHelpTipBuilder
{
    public DefaultBuilder(IHelpTipSource source)
    {
        if (source != null)
        {
            HelperTooltipSources.Add(source);
        }
    }

    public List<IHelpTipSource> HelperTooltipSources { get; set; } = new List<IHelpTipSource>();

    public HelpTipViewModel ViewModel { get; private set; }

    /// <summary>
    /// Null when no source holds the id.
    /// </summary>
    public HelpTipViewModel Create(string id)
    {
        var source = HelperTooltipSources.FirstOrDefault(s => s.IsValid(id));
        var description = source?.LoadDescription(id);
        if (description == null)
        {
            return null;
        }

        var viewModel = Create(description, source.GetResourcePath(id));
        viewModel.HelpTipContent.Id = id;
        return viewModel;
    }

    public HelpTipViewModel Create(HelpTipDescription description, string resourcePath = null)
    {
        var elements = description.Elements.Select(e => CreateElement(e, resourcePath ?? string.Empty)).ToList();
        IHelpTip content = description.HelpTipBaseType switch
        {
            HelpTipBaseType.Single => new SingleViewModel(elements.FirstOrDefault()),
            HelpTipBaseType.Col or HelpTipBaseType.Table => new SingleColumnListViewModel(elements),
            _ => new TwoColumnListViewModel(elements
                .Select((element, index) => (element, index))
                .GroupBy(x => x.index / 2, x => x.element)
                .Select(pair => new ColumnViewModel(pair.First(), pair.Skip(1).FirstOrDefault()))
                .ToList())
        };

        (content.Width, content.Height) = description.HelpTipSize switch
        {
            HelpTipSize.Small => (300, 200),
            HelpTipSize.Medium => (400, 400),
            HelpTipSize.Large => (600, 600),
            _ => ((int)description.Width, (int)description.Height)
        };

        ViewModel = new HelpTipViewModel(content);
        return ViewModel;
    }

    public bool IsValid(string id)
    {
        return HelperTooltipSources.Any(s => s.IsValid(id));
    }

    private static IHelpTip CreateElement(HelpTipElement element, string resourcePath)
    {
        return element.ContentType switch
        {
            HelpTipContentType.Title => new TitleViewModel(element.Header ?? element.Text),
            HelpTipContentType.Subtitle => new SubtitleViewModel(element.Header ?? element.Text),
            HelpTipContentType.EmptyLine => new EmptyLineViewModel(),
            HelpTipContentType.Text => new TextViewModel(element.Header, element.Text),
            HelpTipContentType.List => new ListViewModel(element.Header, element.Items),
            HelpTipContentType.Picture => new PictureViewModel(element.Header, Path.Combine(resourcePath, element.Text)),
            HelpTipContentType.Group => new GroupsViewModel(element.Header, element.Items),
            HelpTipContentType.PictureList => new PictureListViewModel(element.Header, resourcePath, element.Items),
            _ => new TextViewModel(element.Header, element.Text)
        };
    }
}
