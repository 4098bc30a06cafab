/*
 * Enumerations for a UDS (ISO 14229) diagnostic client: request service identifiers, negative
 * response codes, routine control types, security levels, physical versus functional addressing
 * and a two-state result. Only constants are defined here, so nothing depends on call order or
 * shared state.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// Codes 0x10 to 0x7F match the ISO 14229 negative response codes, which a server sends as the
    /// third byte of a reply made of 0x7F, the request SID and the code. Positive_Response takes
    /// 0x00, which no standard negative code uses.
    /// </summary>
    public enum NegativeResponseCode
    {
        Positive_Response = 0x00,
        General_Reject = 0x10,
        Service_Not_Supported = 0x11,
        Sub_Function_Not_Supported = 0x12,
        Incorrect_Message_Length_Or_Invalid_Format = 0x13,
        Response_Too_Long = 0x14,
        Busy_Repeat_Request = 0x21,
        Conditions_Not_Correct = 0x22,
        Request_Sequence_Error = 0x24,
        No_Response_From_Subnet_Component = 0x25,
        Failure_Prevents_Execution_Of_Requested_Action = 0x26,
        Request_Out_Of_Range = 0x31,
        Security_Access_Denied = 0x33,
        Invalid_Key = 0x35,
        Exceed_Number_Of_Attempts = 0x36,
        Required_Time_Delay_Not_Expired = 0x37,
        Upload_Download_Not_Accepted = 0x70,
        Rransfer_Data_Suspended = 0x71,
        General_Programming_Failure = 0x72,
        Wrong_Block_Sequence_Counter = 0x73,
        /// <summary>
        /// In ISO 14229, 0x78 means the server accepted the request and will send the final reply
        /// later, so it is not itself a failure.
        /// </summary>
        Request_Correctly_Received_Response_Pending = 0x78,
        Sub_Function_Not_Supported_In_Active_Session = 0x7E,
        Service_Not_Supported_In_Active_Session = 0x7F,
        Functional_All_Responses_Negative = 0xB1,
        Functional_Some_Responses_Negative = 0xB2,
        Functional_No_Responses = 0xB3,
        Functional_Response_Empty = 0xC1,
        Functional_Wrong_Negative_Response_Size = 0xC2,
        Functional_Wrong_Negative_Response_Sid = 0xC3,
        Functional_Response_Size_Too_Less = 0xC4,
        Functional_Wrong_Response_Size = 0xC5,
        Functional_Wrong_Response_Sid = 0xC6,
        Functional_Wrong_Sub_Function = 0xC7

    }

    public enum Result
    {
        Ok,
        Error
    }

    public enum RoutineControlType
    {
        Start = 0x01,
        Stop = 0x02,
        RequestResults = 0x03
    }

    public enum SecurityLevel
    {
        Customer = 0x00,
        Service = 0x09,
        Production = 0x11,
        RD = 0x19,
        Highest = 0x1F
    }

    /// <summary>
    /// Request SID bytes. An ISO 14229 positive reply carries the request SID plus 0x40, so 0x22
    /// gives 0x62.
    /// </summary>
    public enum ServiceIdentifier
    {
        Diagnostic_Session_Control = 0x10,
        ECU_Reset = 0x11,
        Security_Access = 0x27,
        Tester_Present = 0x3E,
        Link_Control = 0x87,

        Read_Data_By_Identifier = 0x22,
        Read_Memory_By_Address = 0x23,
        DynamicallyDefineDataIdentifier = 0x2C,
        Write_Data_By_Identifier = 0x2E,
        Write_Memory_By_Address = 0x3D,

        Clear_Diagnostic_Information = 0x14,
        Read_DTC_Information = 0x19,

        Routine_Control = 0x31,
        Request_Download = 0x34,
        Request_Upload = 0x35,
        Transfer_Data = 0x36,
        Request_Transfer_Exit = 0x37,

        Start_Communication = 0x81
    }

    /// <summary>
    /// Physical addressing sends a request to one ECU, while functional addressing sends one
    /// request to several ECUs at once.
    /// </summary>
    public enum TargetAddressType
    {
        Physical,
        Functional
    }
}
