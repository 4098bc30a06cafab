// Stands in for the event arguments of the ElvaRo WPF signal-processing library (not served by any
// registry here) that part 069's delegates name. Nothing in the program raises or reads them, so
// they carry no members.
using System;

namespace ElvaRo.WPF.SignalProcessing
{
    public class StartedEventArgs : EventArgs
    {
    }

    public class DataGeneratedEventArgs : EventArgs
    {
    }

    public class MarkerReadEventArgs : EventArgs
    {
    }
}
