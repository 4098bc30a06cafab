/*
 * Creates help tips from a source id and path, with no arguments, or from a source, and also
 * exposes its builder.
 */
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.HelpTip.Source;
using Ralrarex.Visuals.HelpTip.Builder;

namespace Ralrarex.Visuals.HelpTip.Factory;

public interface IHelpTipFactory {
    IHelpTipBuilder Builder { get; }

    void Create(string sourceId, string path);
    void Create();
    void Create(IHelpTipSource source);
    IHelpTipSource CreateSource(string sourceId, string path);
}
