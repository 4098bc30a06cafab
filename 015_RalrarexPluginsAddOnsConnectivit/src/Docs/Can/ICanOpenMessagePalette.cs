/*
 * Chooses the background brush used to draw a given CAN frame.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

public interface ICanOpenMessagePalette
{
    Brush GetBackgroundColor(CanFrame frame);
}
