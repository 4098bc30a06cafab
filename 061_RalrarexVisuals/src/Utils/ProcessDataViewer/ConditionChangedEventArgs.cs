/*
 * Event data that carries the new Condition to handlers when a condition change is raised.
 */
using System;
using Ralrarex.Common.Import.IoLink.Reference;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class ConditionChangedEventArgs : EventArgs
{
    public ConditionChangedEventArgs(Condition newCondition)
    {
        NewCondition = newCondition;
    }

    public Condition NewCondition { get; }
}
