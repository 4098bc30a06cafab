/*
 * Sends diagnostic service requests and decodes their replies on top of an ISessionLayer. Each
 * physical-request method first rejects target address 0, then builds a payload, usually with
 * big-endian identifiers or size-trimmed address fields, and hands it to ExecuteRequestInternal.
 * That method puts the service identifier (SID) in front via PrepareRequest and sends the request
 * through the session layer. It then checks that the reply is addressed to this tester, turns a
 * 0x7F reply into a ServiceException, checks for the positive SID and returns the bytes after it.
 * Functional methods use ExecuteFunctionalRequest instead and inspect each raw response
 * themselves. Every detected error is logged through the communication logger and then thrown.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using Lorsavo.Common.Utils.Endianness;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// Owns the session layer and the communication interface it is given: Dispose releases both,
    /// then runs the optional extra dispose action.
    /// </summary>
    public class ServiceLayer :
        IServiceLayer,
        IDisposable
    {
        /// <summary>
        /// A positive reply carries the request SID plus this value, so request SID 0x22 expects
        /// reply SID 0x62; Start_Communication also tests this bit in the first data byte.
        /// </summary>
        private const byte PositiveResponseOffset = 0x40;
        /// <summary>
        /// First data byte of any negative reply; ExecuteRequestInternal and
        /// LinkControl_Verify_Functional both compare against it.
        /// </summary>
        private const byte NegativeResponseServiceIdentifier = 0x7F;
        /// <summary>
        /// Address 0 is reserved for functional requests: ThrowIfFunctionalAddress rejects it for
        /// physical services, and ExecuteFunctionalRequest always sends to it.
        /// </summary>
        private const ushort FunctionalRequestTargetAddress = 0x0000;
        private readonly Action? _additionalDispose;
        private readonly Action<int> _baudrateChangeAction;
        /// <summary>
        /// Big-endian, so identifier 0xF190 is written and read as bytes F1 90; used for data and
        /// routine identifiers, the session parameter record and block lengths.
        /// </summary>
        private readonly IBitConverter _bitConverter = new BigEndianConverter();
        private readonly ICommunicationLogger _logger;
        /// <summary>
        /// Written as the source address of every request and required as the target address of
        /// every physical response.
        /// </summary>
        private readonly ushort _ownAddress;
        private readonly ISessionLayer _sessionLayer;

        /// <summary>
        /// The optional action runs last in Dispose, after the session layer and the interface.
        /// </summary>
        public ServiceLayer( ushort ownAddress,
                            ISessionLayer sessionLayer,
                            ICommunicationLogger logger,
                            ICommunicationInterface communicationInterface,
                            Action? additionalDispose = null )
        {
            _ownAddress = ownAddress;
            _sessionLayer = sessionLayer;
            _logger = logger;
            CommunicationInterface = communicationInterface;
            _additionalDispose = additionalDispose;
        }

        /// <summary>
        /// Pass-through to the session layer; this class keeps no timeout value of its own, so a
        /// set takes effect there at once.
        /// </summary>
        public uint RequestTimeoutMs
        {
            get => _sessionLayer.RequestTimeoutMs;
            set => _sessionLayer.RequestTimeoutMs = value;
        }

        public uint P2ServerMs
        {
            get => _sessionLayer.P2ServerMs;
            set => _sessionLayer.P2ServerMs = value;
        }

        public ICommunicationInterface CommunicationInterface { get; }

        /// <summary>
        /// The reply must have at least one byte after the SID, or indexing result[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte Start_Communication( ushort targetAddress )
        {
            ThrowIfFunctionalAddress( targetAddress );

            var result = ExecuteRequestInternal( targetAddress, 
                                                 ServiceIdentifier.Start_Communication );

            if( (result[0] & PositiveResponseOffset) == 0 )
            {
                return 0x3F; //Baudrate not changed; 0x3F: Reserved by the NLU specification
            }

            return 0xFF; //Baudrate id is not defined per specification
        }

        /// <summary>
        /// Sends sub-function 1 followed by the baud rate identifier; success is just the absence
        /// of an exception from ExecuteRequestInternal.
        /// </summary>
        public void LinkControl_Verify( ushort targetAddress,
                                        byte baudrateIdentifier )
        {
            ThrowIfFunctionalAddress( targetAddress );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.Link_Control,
                                    1, baudrateIdentifier );
        }

        /// <summary>
        /// Maps each responder's source address to true for any reply whose first byte is not 0x7F.
        /// A later reply from the same address overwrites an earlier one, and a reply with null or
        /// empty data throws out of the loop.
        /// </summary>
        public Dictionary<ushort, bool> LinkControl_Verify_Functional( byte baudrateIdentifier )
        {
            var responses = new Dictionary<ushort, bool>();

            // These responses skip the own-address and positive-SID checks of
            // ExecuteRequestInternal, so only the negative SID is tested here.
            foreach( var response in ExecuteFunctionalRequest( ServiceIdentifier.Link_Control, true, 1, baudrateIdentifier ) )
            {
                if( ExtractResponseSid( response ) == NegativeResponseServiceIdentifier )
                {
                    responses[response.SourceAddress] = false;
                }
                else
                {
                    responses[response.SourceAddress] = true;
                }
            }

            return responses;
        }

        /// <summary>
        /// Passes false for responseExpected and discards the result, so no reply is checked.
        /// </summary>
        public void LinkControl_Transition_Functional()
        {
            ExecuteFunctionalRequest( ServiceIdentifier.Link_Control, false, 0x83 );
        }

        /// <summary>
        /// Unlike most services this method does not reject address 0; PrepareRequest then marks
        /// the request as functional, while the reply still goes through the physical checks.
        /// </summary>
        public void TesterPresent( ushort targetAddress )
        {
            var errorMessage = "Error during tester present message";

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Tester_Present,
                                                   0x00 );

            // After the SID is stripped, a valid reply is exactly one byte, the echoed
            // sub-function 0x00.
            if( response.Length != 1 )
            {
                LogAndThrowException( errorMessage, new ProtocolException( "Received message size is wrong." ) );
            }

            if( response[0] != 0x00 )
            {
                LogAndThrowException( errorMessage, new ProtocolException( "Received wrong type / sub-function / id." ) );
            }
        }

        /// <summary>
        /// Returns the two bytes after the echoed session as a big-endian ushort; for example, a
        /// record 03 00 32 for session 3 gives 0x0032.
        /// </summary>
        public ushort SessionControl( ushort targetAddress,
                                      DiagnosticSession requestedSession )
        {
            ThrowIfFunctionalAddress( targetAddress );

            var diagnosticSessionParameterRecord = ExecuteRequestInternal( targetAddress,
                                                                           ServiceIdentifier.Diagnostic_Session_Control,
                                                                           (byte) requestedSession ).ToArray();

            // An empty record throws IndexOutOfRangeException here before the echo check can log
            // anything.
            if( diagnosticSessionParameterRecord[0] != (byte) requestedSession )
            {
                LogAndThrowException( "Error during session request", new InvalidOperationException() );
            }

            return _bitConverter.ToUInt16( diagnosticSessionParameterRecord, 1 );
        }

        /// <summary>
        /// Always requests a hard reset and returns the second byte after the SID; a reply with
        /// fewer than two bytes throws IndexOutOfRangeException.
        /// </summary>
        public byte EcuReset( ushort targetAddress )
        {
            ThrowIfFunctionalAddress( targetAddress );

            var resetType = (byte) ResetType.HardReset;

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.ECU_Reset,
                                               resetType );
            var echoedResetType = data[0];
            var powerDownTime = data[1];

            return powerDownTime;
        }

        /// <summary>
        /// Broadcasts a hard reset and returns the largest power-down time among the positive
        /// replies, for example 10 when two ECUs report 5 and 10.
        /// </summary>
        public byte EcuReset_Functional()
        {
            var resetType = (byte) ResetType.HardReset;

            // The raw responses are filtered below instead of being passed through
            // ExecuteRequestInternal, so negative replies or replies from unexpected addresses do
            // not throw.
            var responses = ExecuteFunctionalRequest( ServiceIdentifier.ECU_Reset, true, resetType );

            // Each response's Data still starts with the SID, so index 1 is the echoed reset type
            // and index 2 the power-down time. Only positive responses count; none gives 0.
            return responses.Where( s => s.Data != null
                                         && s.Data.Length >= 3
                                         && s.Data[0] == (byte) ServiceIdentifier.ECU_Reset + PositiveResponseOffset )
                            .Select( s => s.Data[2] )
                            .DefaultIfEmpty( (byte) 0 )
                            .Max();
        }

        public byte[] SecurityAccess_RequestSeed( ushort targetAddress,
                                                  byte securityLevel )
        {
            ThrowIfFunctionalAddress( targetAddress );

            // Levels map to odd sub-functions: level 1 gives 1, level 3 gives 5. The byte cast
            // wraps, so level 0 gives 0xFF.
            byte subFunction = (byte) ( securityLevel * 2 - 1 );

            var securitySeed = ExecuteRequestInternal( targetAddress,
                                                       ServiceIdentifier.Security_Access,
                                                       subFunction );
            // The first byte after the SID is the echoed sub-function, so at least one more byte
            // is needed for a seed.
            if( securitySeed.Length < 2 )
            {
                throw new InvalidOperationException();
            }

            var seed = securitySeed.Skip( 1 ).ToArray();
            return seed;
        }

        public void SecurityAccess_SendKey( ushort targetAddress,
                                            byte securityLevel,
                                            byte[] key )
        {
            ThrowIfFunctionalAddress( targetAddress );

            // Pairs with the seed request: level 1 sends the key with sub-function 2, level 3 with
            // 6; level 128 wraps to 0.
            var subFunction = (byte) ( securityLevel * 2 );
            List<byte> securityKey = new();
            securityKey.Add( subFunction );
            securityKey.AddRange( key );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.Security_Access,
                                    securityKey.ToArray() );
        }

        public byte[] ReadDataByIdentifier( ushort targetAddress,
                                            ushort identifier )
        {
            ThrowIfFunctionalAddress( targetAddress );

            // Big-endian, so identifier 0x1234 is sent as 12 34 after the SID.
            var identifierBytes = _bitConverter.GetBytes( identifier );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Read_Data_By_Identifier,
                                               identifierBytes ).ToArray();

            // Two bytes are needed for the echoed identifier; a reply of exactly two bytes returns
            // an empty array.
            if( data.Length < 2 )
            {
                LogAndThrowException( "ReadDataByIdentifier expected length greater than 2",
                                      new InvalidOperationException() );
            }

            // The reply must echo the requested identifier before the record after it is returned.
            if( _bitConverter.ToUInt16( data, 0 ) != identifier )
            {
                LogAndThrowException( "ReadDataByIdentifier invalid echo identifier",
                                      new InvalidOperationException() );
            }

            return data.Skip( 2 ).ToArray();
        }

        public void WriteDataByIdentifier( ushort targetAddress,
                                           ushort identifier,
                                           byte[] data )
        {
            ThrowIfFunctionalAddress( targetAddress );

            // Payload is the big-endian identifier followed by the caller's data, unchanged.
            List<byte> privateData = new();
            privateData.AddRange( _bitConverter.GetBytes( identifier ) );
            privateData.AddRange( data );

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Write_Data_By_Identifier,
                                                   privateData.ToArray() );

            // A positive write reply must hold at least the two-byte echoed identifier; any bytes
            // after it are ignored.
            if( response.Length < 2 )
            {
                LogAndThrowException( "WriteDataByIdentifier expected length greater than 2",
                                      new InvalidOperationException() );
            }

            if( _bitConverter.ToUInt16( response, 0 ) != identifier )
            {
                LogAndThrowException( "WriteDataByIdentifier invalid echo identifier",
                                      new InvalidOperationException() );
            }
        }

        /// <summary>
        /// Payload is [start type, routine id high, routine id low, options...]. The method returns
        /// 0 whatever the reply holds; failures surface only as exceptions from
        /// ExecuteRequestInternal.
        /// </summary>
        public byte RoutineControl_Start( ushort targetAddress,
                                          ushort routineId,
                                          byte[]? routineOptionRecord )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            data.Add( (byte) RoutineControlType.Start );
            data.AddRange( _bitConverter.GetBytes( routineId ) );
            if( routineOptionRecord != null )
            {
                data.AddRange( routineOptionRecord );
            }

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Routine_Control,
                                                   data.ToArray() );

            return 0;
        }

        /// <summary>
        /// Same layout as RoutineControl_Start with the stop type, and the same constant 0 result.
        /// </summary>
        public byte RoutineControl_Stop( ushort targetAddress,
                                         ushort routineId,
                                         byte[]? routineOptionRecord )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            data.Add( (byte) RoutineControlType.Stop );
            data.AddRange( _bitConverter.GetBytes( routineId ) );
            if( routineOptionRecord != null )
            {
                data.AddRange( routineOptionRecord );
            }

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Routine_Control,
                                                   data.ToArray() );

            return 0;
        }

        /// <summary>
        /// The reply must hold at least three bytes (echoed type and two-byte routine id) for the
        /// reads below; everything after them is returned, possibly empty.
        /// </summary>
        public byte[]? RoutineControl_RequestResults( ushort targetAddress,
                                                      ushort routineId )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new();
            payload.Add( (byte) RoutineControlType.RequestResults );
            payload.AddRange( _bitConverter.GetBytes( routineId ) );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Routine_Control,
                                               payload.ToArray() );

            var echoedRoutineControlType = data[0];
            var echoedRoutineId = _bitConverter.ToUInt16( data, 1 );

            return data.Skip( 3 ).ToArray();
        }

        /// <summary>
        /// Payload is [sub-function, new id (2), source id (2), position, size]: seven bytes after
        /// the SID.
        /// </summary>
        public void DynamicallyDefineDataIdentifierByIdentifier( ushort targetAddress,
                                                                 ushort identifier,
                                                                 ushort sourceDataIdentifier,
                                                                 byte positionInSourceDataRecord,
                                                                 byte memorySize )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            data.Add( (byte) DynamicDefinedIdSubFunctions.DefineByIdentifier );
            data.AddRange( _bitConverter.GetBytes( identifier ) );
            data.AddRange( _bitConverter.GetBytes( sourceDataIdentifier ) );
            data.Add( positionInSourceDataRecord );
            data.Add( memorySize );

            ExecuteRequestInternal( targetAddress, 
                                    ServiceIdentifier.DynamicallyDefineDataIdentifier,
                                    data.ToArray() );
        }

        public void ClearDynamicallyDefinedDataIdentifier( ushort targetAddress,
                                                           ushort identifier )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            data.Add( (byte) DynamicDefinedIdSubFunctions.ClearDynamicallyDefinedDataIdentifier );
            data.AddRange( _bitConverter.GetBytes( identifier ) );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.DynamicallyDefineDataIdentifier,
                                    data.ToArray() );
        }

        /// <summary>
        /// Sends the clear sub-function with no identifier bytes, unlike
        /// ClearDynamicallyDefinedDataIdentifier.
        /// </summary>
        public void ClearAllDynamicallyDefinedDataIdentifiers( ushort targetAddress )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            data.Add( (byte) DynamicDefinedIdSubFunctions.ClearDynamicallyDefinedDataIdentifier );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.DynamicallyDefineDataIdentifier,
                                    data.ToArray() );
        }

        /// <summary>
        /// Payload is [format byte, selector, address bytes, size bytes], where the helper decides
        /// how many significant bytes each field gets. The whole reply after the SID is returned as
        /// memory content.
        /// </summary>
        public byte[] ReadMemoryByAddress( ushort targetAddress,
                                           byte selector,
                                           uint address,
                                           uint size )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new();
            // The format byte describes the address and size field lengths, so it must come from
            // the same values that are trimmed below.
            payload.Add( FormatIdentifierHelper.GetFormatIdentifier( address, size, 1u ) );
            payload.Add( selector );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( address ) );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( size ) );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Read_Memory_By_Address,
                                               payload.ToArray() ).ToArray();

            return data;
        }

        public void WriteMemoryByAddress( ushort targetAddress,
                                          byte selector,
                                          uint address,
                                          uint size,
                                          byte[] data )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new();
            payload.Add( FormatIdentifierHelper.GetFormatIdentifier( address, size, 1u ) );
            payload.Add( selector );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( address ) );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( size ) );
            payload.AddRange( data );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.Write_Memory_By_Address,
                                    payload.ToArray() );
        }

        /// <summary>
        /// Adds the caller's data format byte before the same address and size layout used by
        /// ReadMemoryByAddress, and returns the block length the server grants.
        /// </summary>
        public uint RequestUpload( ushort targetAddress,
                                   byte dataFormatIdentifier,
                                   byte selector,
                                   uint address,
                                   uint size )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new();
            payload.Add( dataFormatIdentifier );
            payload.Add( FormatIdentifierHelper.GetFormatIdentifier( address, size, 1u ) );
            payload.Add( selector );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( address ) );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( size ) );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Request_Upload,
                                               payload.ToArray() ).ToArray();

            // The first reply byte tells, through GetBlockLength, how many following bytes form
            // the length; Take stops early if the reply is shorter.
            var blockLength = FormatIdentifierHelper.GetBlockLength( data[0] );

            return ConvertBlockLengthBytes( data.Skip( 1 ).Take( (int) blockLength ).ToArray() );
        }

        /// <summary>
        /// Sends only the sequence counter; the reply's first byte must echo it, and the remaining
        /// bytes are the uploaded block.
        /// </summary>
        public byte[] TransferData_Upload( ushort targetAddress,
                                           byte blockSequenceCounter )
        {
            ThrowIfFunctionalAddress( targetAddress );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Transfer_Data,
                                               blockSequenceCounter ).ToArray();

            var expectedSequenceCounter = data[0];
            if( expectedSequenceCounter != blockSequenceCounter )
            {
                LogAndThrowException( $"TransferData_Upload: Expected block sequence counter: {blockSequenceCounter} got: {expectedSequenceCounter} ",
                                      new InvalidOperationException() );
            }

            var transferResponseParameterRecord = data.Skip( 1 ).ToArray();

            return transferResponseParameterRecord;
        }

        /// <summary>
        /// Same request layout and block-length decoding as RequestUpload, under the download SID.
        /// </summary>
        public uint RequestDownload( ushort targetAddress,
                                     byte dataFormatIdentifier,
                                     byte selector,
                                     uint address,
                                     uint size )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new();
            payload.Add( dataFormatIdentifier );
            payload.Add( FormatIdentifierHelper.GetFormatIdentifier( address, size, 1u ) );
            payload.Add( selector );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( address ) );
            payload.AddRange( FormatIdentifierHelper.GetSignificantBytes( size ) );

            var data = ExecuteRequestInternal( targetAddress,
                                               ServiceIdentifier.Request_Download,
                                               payload.ToArray() ).ToArray();

            var blockLength = FormatIdentifierHelper.GetBlockLength( data[0] );
            return ConvertBlockLengthBytes( data.Skip( 1 ).Take( (int) blockLength ).ToArray() );
        }

        /// <summary>
        /// Payload is [counter, data...]; any reply bytes after the echoed counter are returned.
        /// </summary>
        public byte[] TransferData_Download( ushort targetAddress,
                                             byte blockSequenceCounter,
                                             byte[] data )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> payload = new() { blockSequenceCounter };
            payload.AddRange( data );

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Transfer_Data,
                                                   payload.ToArray() ).ToArray();

            // A mismatched or missing echo means the block may not have been accepted; an empty
            // reply throws IndexOutOfRangeException here.
            var expectedSequenceCounter = response[0];
            if( expectedSequenceCounter != blockSequenceCounter )
            {
                LogAndThrowException( $"TransferData_Download: Expected block sequence counter: {blockSequenceCounter} got: {expectedSequenceCounter} ",
                                      new InvalidOperationException() );
            }

            var transferResponseParameterRecord = response.Skip( 1 ).ToArray();

            return transferResponseParameterRecord;
        }


        /// <summary>
        /// Sends the SID alone; only the SID checks in ExecuteRequestInternal decide success.
        /// </summary>
        public void RequestTransferExit( ushort targetAddress )
        {
            ThrowIfFunctionalAddress( targetAddress );

            var response = ExecuteRequestInternal( targetAddress,
                                                   ServiceIdentifier.Request_Transfer_Exit ).ToArray();
        }

        /// <summary>
        /// Order: the session layer is disposed first, then the interface if it implements
        /// IDisposable, then the extra action.
        /// </summary>
        public void Dispose()
        {
            _sessionLayer.Dispose();
            (CommunicationInterface as IDisposable)?.Dispose();
            _additionalDispose?.Invoke();
        }

        /// <summary>
        /// Builds [sub-function, id (2), format byte, address bytes, size bytes], with the selector
        /// placed as the first address byte. Convert.ToUInt32 throws OverflowException for
        /// addresses above uint.MaxValue.
        /// </summary>
        public void DynamicallyDefineDataIdentifierByMemory( ushort targetAddress,
                                                             ushort identifier,
                                                             byte selector,
                                                             ulong memoryAddress,
                                                             uint memorySize )
        {
            ThrowIfFunctionalAddress( targetAddress );

            List<byte> data = new();
            byte formatIdentifier;
            data.Add( (byte) DynamicDefinedIdSubFunctions.DefineByMemoryAddress );
            data.AddRange( _bitConverter.GetBytes( identifier ) );
            formatIdentifier = FormatIdentifierHelper.GetFormatIdentifier( Convert.ToUInt32( memoryAddress ), memorySize, 1 );
            data.Add( formatIdentifier );

            byte memoryAddressLength;
            byte memorySizeLength;

            // The low nibble of the format byte gives the address field length and the high nibble
            // the size length; the resize steps below trust these counts.
            memoryAddressLength = (byte) ( formatIdentifier & 0x0F );
            memorySizeLength = (byte) ( ( formatIdentifier & 0xF0 ) >> 4 );

            // On a little-endian host these arrays start with the least significant byte, so
            // resizing keeps the low-order bytes and pads with zeros.
            byte[] memoryAddressBytes = BitConverter.GetBytes( memoryAddress );
            byte[] memorySizeBytes = BitConverter.GetBytes( memorySize );

            Array.Resize( ref memoryAddressBytes, memoryAddressLength );
            Array.Resize( ref memorySizeBytes, memorySizeLength );

            // The last kept byte becomes the first byte on the wire after Reverse. For example,
            // with length 3, address 0x1234 and selector 7, the bytes 34 12 00 become 34 12 07 and
            // are sent as 07 12 34.
            if( memoryAddressBytes.Length >= 1 )
            {
                memoryAddressBytes[memoryAddressBytes.Length - 1] = selector;
            }

            data.AddRange( memoryAddressBytes.Reverse() );
            data.AddRange( memorySizeBytes.Reverse() );

            ExecuteRequestInternal( targetAddress,
                                    ServiceIdentifier.DynamicallyDefineDataIdentifier,
                                    data.ToArray() );
        }

        /// <summary>
        /// Every physical service calls this first, so address 0 is logged and raised as
        /// ArgumentException before anything is sent.
        /// </summary>
        private void ThrowIfFunctionalAddress( ushort targetAddress )
        {
            if( targetAddress == FunctionalRequestTargetAddress )
            {
                LogAndThrowException( "Invalid target address",
                                      new ArgumentException( "TargetAddress 0 is not allowed." ) );
            }
        }

        /// <summary>
        /// Shared path for physical requests: the checks run in a fixed order (target address,
        /// negative SID, expected positive SID), and only the bytes after the SID are returned.
        /// </summary>
        private byte[] ExecuteRequestInternal( ushort targetAddress,
                                               ServiceIdentifier serviceIdentifier,
                                               params byte[] data )
        {
            var request = PrepareRequest( targetAddress, serviceIdentifier, data );

            // The reply's target address must equal the own address, or the reply is treated as
            // belonging to another tester.
            var response = _sessionLayer.ExecuteRequest( request, true );

            if( response.TargetAddress != _ownAddress )
            {
                LogAndThrowException( "Error during request",
                                      new InvalidOperationException( "Received response which is not for us" ) );
            }

            var responseSid = ExtractResponseSid( response );

            if( responseSid == NegativeResponseServiceIdentifier )
            {
                // This method always throws, so the positive-SID check below is reached only for
                // non-negative replies.
                ProcessNegativeResponseAndThrow( serviceIdentifier, response );
            }

            if( responseSid != (byte) serviceIdentifier + PositiveResponseOffset )
            {
                LogAndThrowException( "Error during request",
                                      new InvalidOperationException( $"Expected response SID "
                                                                     + $"0x{(byte) serviceIdentifier + PositiveResponseOffset:X2}, "
                                                                     + $"but received 0x{responseSid:X2}" ) );
            }

            // Callers index from 0 into this array, so position 0 is the first byte after the
            // response SID.
            return response.Data.Skip( 1 ).ToArray();
        }

        /// <summary>
        /// Returns the session layer's responses unfiltered; callers must check SIDs and source
        /// addresses themselves.
        /// </summary>
        private IEnumerable<Response> ExecuteFunctionalRequest( ServiceIdentifier serviceIdentifier,
                                                                bool responseExpected,
                                                                params byte[] data )
        {
            var request = PrepareRequest( FunctionalRequestTargetAddress, serviceIdentifier, data );

            request.TargetAddressType = TargetAddressType.Functional;
            request.TargetAddress = FunctionalRequestTargetAddress;

            var response = _sessionLayer.ExecuteFunctionalRequest( request, responseExpected );

            return response;
        }

        private void ProcessNegativeResponseAndThrow( ServiceIdentifier requestedService,
                                                      Response response )
        {
            var errorMessage = "Error during process of negative response";

            // A negative reply must be exactly [0x7F, requested SID, NRC]; any other length is a
            // protocol error rather than a service error.
            if( response.Data.Length != 3 )
            {
                LogAndThrowException( errorMessage, new ProtocolException( "Negative response must have 3 bytes" ) );
            }
            // OK Response (lengh = 3) => 0x7F | 0x%2X | NRC
            if( response.Data[1] != (byte) requestedService )
            {
                LogAndThrowException( errorMessage, new ProtocolException( "Negative response must contain requested SID" ) );
            }

            // The raw byte is cast to the enum even if it has no named member, so the message may
            // show a plain number.
            var negativeResponseCode = (NegativeResponseCode) response.Data[2];

            LogAndThrowException( $"Received negative response: {negativeResponseCode}",
                                  new ServiceException( requestedService, negativeResponseCode ) );
        }

        /// <summary>
        /// Length counts the SID too: a SID with two data bytes gives Length 3. Address 0 is marked
        /// functional and any other address physical.
        /// </summary>
        private Request PrepareRequest( ushort targetAddress,
                                        ServiceIdentifier serviceIdentifier,
                                        byte[] bytes )
        {
            List<byte> data = new();
            data.Add( (byte) serviceIdentifier );
            data.AddRange( bytes );

            var request = new Request()
            {
                SourceAddress = _ownAddress,
                TargetAddress = targetAddress,
                TargetAddressType = targetAddress != FunctionalRequestTargetAddress ? TargetAddressType.Physical : TargetAddressType.Functional,
                Type = MessageType.Diagnostics,
                Data = data.ToArray(),
                Length = (uint) data.Count,
                RemoteAddress = 0
            };
            return request;
        }

        /// <summary>
        /// The length bytes are padded through Fill with 4 and 0, then read as a big-endian uint at
        /// offset 0.
        /// </summary>
        private uint ConvertBlockLengthBytes( byte[] blockLengthBytes )
        {
            return _bitConverter.ToUInt32( blockLengthBytes.Fill( 4, 0 ), 0 );
        }

        /// <summary>
        /// Always throws the given exception after logging, so no code after a call to it runs; the
        /// null-conditional call skips logging when there is no logger.
        /// </summary>
        private void LogAndThrowException( string message,
                                           Exception exception )
        {
            _logger?.Error( LogLayer.Service, Direction.None, message, exception );

            throw exception;
        }

        /// <summary>
        /// Rejects null or empty data with a ProtocolException logged as a reception error, so
        /// callers can always read index 0.
        /// </summary>
        private byte ExtractResponseSid( Response response )
        {
            Exception exception;

            if( response.Data == null )
            {
                exception = new ProtocolException( "Response data is null" );
                _logger?.Error( LogLayer.Service, Direction.Reception, "", exception );
                throw exception;
            }

            if( response.Data.Length == 0 )
            {
                exception = new ProtocolException( "Response data length is 0" );
                _logger?.Error( LogLayer.Service, Direction.Reception, "", exception );
                throw exception;
            }

            return response.Data[0];
        }
    }
}
