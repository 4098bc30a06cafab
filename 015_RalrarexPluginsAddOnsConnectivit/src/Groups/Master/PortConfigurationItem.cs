/*
 * Bindable row for one port's mode settings: a fixed port number, a changeable display name, the
 * chosen port mode and the pin 2 mode. Each setter raises change notification through
 * Caliburn.Micro's Set.
 */
using System.Collections.Generic;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.Utils;
using Caliburn.Micro;


namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master
{
    public class PortConfigurationItem : PropertyChangedBase
    {
        private Pin2Mode _pin2Mode;
        private string _portName;
        private PortModeConfiguration _valuePortMode;

        public PortConfigurationItem(int portNr, string portName)
        {
            PortNr = portNr;
            PortName = portName;
        }

        public string PortName
        {
            get => _portName;
            set => Set(ref _portName, value);
        }

        /// <summary>
        /// Each row builds its own array of every PortModeConfiguration value with its description,
        /// to serve as the list of choices.
        /// </summary>
        public KeyValuePair<PortModeConfiguration, string>[] PortDisplayModes { get; } = EnumUtils.GetEnumValuesWithDescription<PortModeConfiguration>();

        public PortModeConfiguration ValuePortMode
        {
            get => _valuePortMode;
            set => Set(ref _valuePortMode, value);
        }

        public Pin2Mode Pin2Mode
        {
            get => _pin2Mode;
            set => Set(ref _pin2Mode, value);
        }

        public int PortNr { get; }
    }
}
