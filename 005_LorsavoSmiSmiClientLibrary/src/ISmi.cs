/*
 * Declares the client-side SMI operations that are addressed by port number. They cover process
 * data, device parameter reads and writes, port configuration and status, power switching,
 * subscriptions, firmware information and the Edsk calls. Two events deliver IO-Link events and
 * process input data without a request.
 */
using System;
using Lorsavo.Smi.SmiClientLibrary.Application;


namespace Lorsavo.Smi.SmiClientLibrary
{
    public interface ISmi
    {
        event EventHandler<SmiIolEvent> IolEventReceived;
        event EventHandler<SmiPdIn> PdInValuesReceived;

        void Disconnect();

        void SMI_PDOut(byte port, bool enableOutput, byte[] pdOutBytes);

        SmiPdInOut SMI_PDInOut(byte port);

        SmiPortStatus SMI_PortStatus(byte port);

        void SMI_DeviceWrite(byte port, ushort index, byte subIndex, byte[] onRequestData);

        SmiOnRequestData SMI_DeviceRead(byte port, ushort index, byte subIndex);

        void SMI_Event(byte smiClientId, byte smiPort, ushort argId);

        void SMI_Subscribe(byte port, bool subscribe, uint serviceId);

        SmiPortConfiguration SMI_ReadbackPortConfiguration(byte port);
    
        /// <summary>
        /// The argument order here puts ioBehavior before validationBackup, which is the reverse of
        /// SmiPortConfiguration.GetMessageBytes. Callers passing values through must swap them.
        /// </summary>
        void SMI_PortConfiguration(byte port, SmiPortConfiguration.PortModes portMode, SmiPortConfiguration.IoBehavior ioBehavior,
            SmiPortConfiguration.ValidationBackup validationBackup, uint portCycleTimeUs, ushort vendorId, uint deviceIdn);
        
        void SMI_PortPowerOffOn(byte port, SmiPowerOnOff.PortPowerMode powerMode, ushort powerOffTime);

        void SMI_ActivateDfuMode();

        SmiFwInfo SMI_AppFwInfo();

        void SMI_ActivateInterface();

        void SMI_EdskActivate(byte port, bool active, uint baudrate);

        byte[] SMI_EdskInitSeq(byte port, ushort powerOffTime, ushort exclamationMarkPackets, byte startPause, byte packetPause, ushort responseWaitTime);

        /// <summary>
        /// Unless overridden, the timeout is 5000 and the message type is Standard.
        /// </summary>
        byte[] SMI_EdskWrite(byte port, byte[] dataBytes, uint timeOut = 5000, SmiEdskWrite.MessageType messageType = SmiEdskWrite.MessageType.Standard);

        void Dispose();
    }
}
