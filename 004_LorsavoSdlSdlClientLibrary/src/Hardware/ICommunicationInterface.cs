/*
 * Controls a physical communication interface: baud-rate changes, reset, and an event for when the
 * interface is removed.
 */
using System;

namespace Lorsavo.Sdl.SdlClientLibrary.Hardware;

public interface ICommunicationInterface
{
    event EventHandler<CommunicationInterfaceRemovedEventArgs>? CommunicationInterfaceRemoved;
    void ChangeBaudrate(int baudrate);
    void Reset();
}
