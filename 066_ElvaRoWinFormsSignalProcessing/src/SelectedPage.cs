/*
 * Lists six signal kinds plus a final All value.
 */
using System.Windows.Forms;
namespace ElvaRo.WinForms.SignalProcessing
{
    /// <summary>
    /// Default numbering applies: Sines is 0, All is 6.
    /// </summary>
    public enum SelectedPage { Sines, Squares, Triangles, RandomNoises, FrequencySineSweeps, AmplitudeSineSweeps, All }
}
