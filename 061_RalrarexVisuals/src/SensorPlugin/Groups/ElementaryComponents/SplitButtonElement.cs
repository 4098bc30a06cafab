/*
 * Pairs a split-button entry's label with the action it runs; both are fixed at construction.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public class SplitButtonElement
    {
        public SplitButtonElement(string displayText, Action action)
        {
            DisplayText = displayText;
            Action = action;
        }

        public string DisplayText { get; }

        public Action Action { get; }
    }
}
