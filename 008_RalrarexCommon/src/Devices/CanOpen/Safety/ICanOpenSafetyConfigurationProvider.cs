/*
 * Contract for a source of three SRDO configurations that is filled from the device asynchronously
 * and reports variable and property changes.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

public interface ICanOpenSafetyConfigurationProvider : IVariableChangeObserver, INotifyPropertyChanged
{
    SrdoConfiguration Srdo1Configuration { get; }
    SrdoConfiguration Srdo2Configuration { get; }
    SrdoConfiguration Srdo3Configuration { get; }
    Task InitFromDevice();
}
