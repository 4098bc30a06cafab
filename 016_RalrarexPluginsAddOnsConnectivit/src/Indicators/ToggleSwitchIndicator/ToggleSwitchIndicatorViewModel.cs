/*
 * Toggle switch indicator registered for bool, PdoBool, their nullable forms and read-only boolean
 * IODD parameters. When the source's value metadata names both true and false, those names replace
 * the on and off labels that come from the display mode.
 */
using System.ComponentModel;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator
{
    [Indicator(typeof(bool), false)]
    [Indicator(typeof(bool?), false)]
    [Indicator(typeof(PdoBool), true)]
    [Indicator(typeof(PdoBool?), true)]
    [Indicator(typeof(IBooleanReadOnlyIoddParameter), false)]
    [DisplayName(@"Toggle switch indicator")]
    public class ToggleSwitchIndicatorViewModel : BooleanSignalIndicatorBase<ToggleSwitchIndicatorConfigurationViewModel>
    {
        public ToggleSwitchIndicatorViewModel(IndicatorConstructionParameters parameters)
            : base(parameters)
        {
            // A value without a mapping returns null, so OverrideOnOffTexts then does nothing and
            // the labels from the display mode remain.
            string textOn = ValueHandler.GetDisplayString(true);
            string textOff = ValueHandler.GetDisplayString(false);
            Configuration.OverrideOnOffTexts(textOn, textOff);
        }
    }
}
