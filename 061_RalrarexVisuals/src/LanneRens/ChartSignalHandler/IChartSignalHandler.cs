/*
 * Shows, hides and colors chart signals addressed by their string id.
 */
using System.Windows.Media;

namespace Ralrarex.Visuals.LanneRens.ChartSignalHandler;

public interface IChartSignalHandler {
    void SetObjectVisibility(string signalId,bool visible);
    bool GetObjectVisibility(string signalId);
    Brush GetSignalColor(string signalId);
}
