// Stands in for Caliburn.Micro's AssemblySource (platform package Caliburn.Micro, not served here).
using System.Reflection;

namespace Caliburn.Micro
{
    /// <summary>
    /// The assemblies in which views are looked up for their view models; plugins add theirs.
    /// </summary>
    public static class AssemblySource
    {
        public static readonly IObservableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }
}
