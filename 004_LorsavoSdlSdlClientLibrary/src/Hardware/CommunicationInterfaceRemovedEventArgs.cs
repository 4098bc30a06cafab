/*
 * Carries no data; raising the event alone reports the removal.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Hardware;

public class CommunicationInterfaceRemovedEventArgs : EventArgs
{
}
