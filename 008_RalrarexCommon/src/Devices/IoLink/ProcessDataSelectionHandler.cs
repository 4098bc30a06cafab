using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Watches the variables that select a device's process data layout (the conditions of its
    /// process data in the IODD) and tells the extensions when one of them changes, so the active
    /// signals can be taken anew.
    /// </summary>
    internal sealed class ProcessDataSelectionHandler : IDisposable
    {
        private readonly IoLinkSensorIoddExtensions _ioddExtensions;
        private readonly List<ISensorVariable> _selectionVariables;

        public ProcessDataSelectionHandler(IoLinkSensorIoddExtensions ioddExtensions)
        {
            _ioddExtensions = ioddExtensions;
            var iodd = ioddExtensions.Iodd;
            var selectionIds = iodd.ProcessDataIn.Enumerate().Concat(iodd.ProcessDataOut.Enumerate())
                .Where(item => item.Condition != null)
                .Select(item => item.Condition.Variable)
                .ToHashSet();
            _selectionVariables = ioddExtensions.Variables.Where(v => selectionIds.Contains(v.Id)).ToList();
            _selectionVariables.ForEach(v => v.ValueChanged += SelectionVariable_ValueChanged);
        }

        public void Dispose()
        {
            _selectionVariables.ForEach(v => v.ValueChanged -= SelectionVariable_ValueChanged);
        }

        private void SelectionVariable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            _ioddExtensions.ProcessDataSelectionChanged();
        }
    }
}
