using System;

namespace Ralrarex.Common.Communication.Commands
{
    /// <summary>
    /// A command with the name it is shown under and a tool tip, such as a link with its address.
    /// </summary>
    public class NamedCommand : ActionCommand
    {
        public NamedCommand(string name, Action action, string toolTip = null)
            : base(action)
        {
            Name = name;
            ToolTip = toolTip;
        }

        public string Name { get; }

        public string ToolTip { get; }
    }
}
