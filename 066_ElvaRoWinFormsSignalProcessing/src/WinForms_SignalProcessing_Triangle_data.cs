using ElvaRo.WinForms.SigTools;
using ElvaRo.WinForms.ChartControl;
using ElvaRo.SignalProcessing;

namespace ElvaRo.WinForms.SignalProcessing
{
}
