/*
 * Wraps every signal of a CANopen device as a signal content source in the "Signals" branch and
 * returns those as input sources, with an empty output list. Each display name comes from a lookup
 * of the signal's ID among the device's composite and plain variables. When the variable is found
 * and has a parent item, the parent's name is put in front of the signal name.
 */
using System.Linq;
using System.Reactive.Concurrency;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.IoLink.Variables;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.CanOpen
{
    public class EdsSignalSourcesProvider : SignalSourceProviderBase<ICanOpenDevice>
    {
        public EdsSignalSourcesProvider(IScheduler scheduler) : base(scheduler)
        {
        }

        public override SignalSources GetSignalSources(ISensor sensor)
        {
            ( var compositeVariables, var plainVariables) = sensor.Variables.ExtractCompositeAndPlainVariables();
            // ToDictionary throws if two variables share an Id.
            var variablesById = compositeVariables.Concat(plainVariables).ToDictionary(x =>  x.Id, x => x);
            return new SignalSources(
                sensor.GetSignals()
                    .Select(s => new SignalContentSource(s, _scheduler, GetSignalName(variablesById, s)){ Branch = "Signals" }).ToArray(),
                Enumerable.Empty<ISignalContentSource>().ToArray());
        }

        /// <summary>
        /// Falls back to the plain signal name when no variable has the signal's Id or when the
        /// variable has no parent item. Otherwise a parent named P and a signal named S give "P.S".
        /// </summary>
        private string GetSignalName(System.Collections.Generic.Dictionary<string, Ralrarex.Common.Devices.Variables.ISensorVariable> variablesById, ISignal signal)
        {
            Ralrarex.Common.Devices.Variables.ISensorVariable variable = null;
            if (!variablesById.TryGetValue(signal.Id, out variable))
            {
                return signal.Name;
            }
            
            var parent = variable.Item.ParentItem;
            if (parent == null)
            {
                return signal.Name;
            }
            return parent.Name + "." + signal.Name;
        }
    }
}
