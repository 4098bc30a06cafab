/*
 * Creates help tip sources that read JSON files from a given folder, with English as both the
 * actual and the fallback language, and builds a DefaultBuilder around such a source, an existing
 * source, or no source.
 */
using Ralrarex.Common.HelpTip.Source;
using Ralrarex.Visuals.HelpTip.Builder;

namespace Ralrarex.Visuals.HelpTip.Factory;

public class JsonFactory : IHelpTipFactory
{
    /// <summary>
    /// Stays null until one of the Create overloads has run.
    /// </summary>
    public IHelpTipBuilder Builder { get; private set; }

    public IHelpTipSource CreateSource(string sourceId, string path)
    {
        return new JsonSingleDirectorySource
        {
            ActualLanguage = "en",
            FallbackLanguage = "en",
            FileExtension = "json",
            ParentFolder = path,
            SourceId = sourceId
        };
    }

    public void Create()
    {
        Builder = new DefaultBuilder(null);
    }

    public void Create(IHelpTipSource source)
    {
        Builder = new DefaultBuilder(source);
    }

    public void Create(string sourceId, string path)
    {
        Builder = new DefaultBuilder(CreateSource(sourceId, path));
    }
}
