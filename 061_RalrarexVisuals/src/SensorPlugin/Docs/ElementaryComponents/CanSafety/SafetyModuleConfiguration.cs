/*
 * Holds the description of one safety module as plain settable properties with no logic of its
 * own: two titles, a text, three status parameters, and two parameter lists, each paired with a
 * signature parameter. The lists, signatures and titles are what the configuration view model
 * reads. No property is checked for null.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety
{
    public class SafetyModuleConfiguration
    {
        public string ApplicationTitle { get; set; }
        public string CommunicationTitle { get; set; }
        public string ConfigurationText { get; set; }
        public ILongParameter InformationDirectionParameter { get; set; }
        public ISafetyApplicationValidParameter ApplicationValidParameter { get; set; }
        public ISafetyConfigurationValidParameter ConfigurationValidParameter { get; set; }
        public List<INumericParameter> ApplicationParameters { get; set; }
        public List<INumericParameter> CommunicationParameters { get; set; }
        public INumericParameter ApplicationSignature { get; set; }
        public INumericParameter CommunicationSignature { get; set; }
    }
}
