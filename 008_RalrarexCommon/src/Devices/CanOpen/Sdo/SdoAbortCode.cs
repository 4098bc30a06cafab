/*
 * Maps 32-bit SDO abort codes to named members, each with a DescriptionAttribute holding a
 * readable sentence. Each member's numeric value is the code itself, so a received code can be
 * cast straight to the enum. The member names follow their descriptions, with spaces and
 * punctuation turned into underscores.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// The underlying type is int, and every listed code is below 0x80000000, so each fits as a
/// positive value. Casting a code that is not listed yields an unnamed enum value rather than
/// Unknown, so mapping such input to Unknown takes an explicit check such as Enum.IsDefined.
/// </summary>
public enum SdoAbortCode
{
    /// <summary>
    /// Zero doubles as default(SdoAbortCode), so an uninitialized field reads as Unknown.
    /// </summary>
    [Description("Unknown abort code.")] Unknown = 0,
    /// <summary>
    /// Codes whose top byte is 0x05 cover the transfer protocol itself; for example, 0x05040000 is
    /// the timeout.
    /// </summary>
    [Description("Toggle bit not alternated.")] Toggle_bit_not_alternated = 0x05030000,
    [Description("SDO protocol timed out.")] SDO_protocol_timed_out = 0x05040000,
    [Description("Client/server command specifier not valid or unknown.")] Client_server_command_specifier_not_valid_or_unknown = 0x05040001,
    [Description("Invalid block size (block mode only).")] Invalid_block_size_block_mode_only = 0x05040002,
    [Description("Invalid sequence number (block mode only).")] Invalid_sequence_number_block_mode_only = 0x05040003,
    [Description("CRC error (block mode only).")] CRC_error_block_mode_only = 0x05040004,
    [Description("Out of memory.")] Out_of_memory = 0x05040005,
    /// <summary>
    /// Codes with top byte 0x06 cover object access and parameter checks, and the second byte
    /// narrows the group: 0x0602 covers object existence, while 0x0609 covers subindex and value
    /// range.
    /// </summary>
    [Description("Unsupported access to an object.")] Unsupported_access_to_an_object = 0x06010000,
    [Description("Attempt to read a write only object.")] Attempt_to_read_a_write_only_object = 0x06010001,
    [Description("Attempt to write a read only object.")] Attempt_to_write_a_read_only_object = 0x06010002,
    [Description("Object does not exist in the object dictionary.")] Object_does_not_exist_in_the_object_dictionary = 0x06020000,
    [Description("Object cannot be mapped to the PDO.")] Object_cannot_be_mapped_to_the_PDO = 0x06040041,
    [Description("The number and length of the objects to be mapped would exceed PDO length.")] The_number_and_length_of_the_objects_to_be_mapped_would_exceed_PDO_length = 0x06040042,
    [Description("General parameter incompatibility reason.")] General_parameter_incompatibility_reason = 0x06040043,
    [Description("General internal incompatibility in the device.")] General_internal_incompatibility_in_the_device = 0x06040047,
    [Description("Access failed due to an hardware error.")] Access_failed_due_to_an_hardware_error = 0x06060000,
    [Description("Data type does not match, length of service parameter does not match")] Data_type_does_not_match_length_of_service_parameter_does_not_match = 0x06070010,
    [Description("Data type does not match, length of service parameter too high")] Data_type_does_not_match_length_of_service_parameter_too_high = 0x06070012,
    [Description("Data type does not match, length of service parameter too low")] Data_type_does_not_match_length_of_service_parameter_too_low = 0x06070013,
    [Description("Sub-index does not exist.")] SubIndex_does_not_exist = 0x06090011,
    [Description("Invalid value for parameter (download only).")] Invalid_value_for_parameter_download_only = 0x06090030,
    [Description("Value of parameter written too high (download only).")] Value_of_parameter_written_too_high_download_only = 0x06090031,
    [Description("Value of parameter written too low (download only).")] Value_of_parameter_written_too_low_download_only = 0x06090032,
    [Description("Maximum value is less than minimum value.")] Maximum_value_is_less_than_minimum_value = 0x06090036,
    [Description("Resource not available: SDO connection")] Resource_not_available_SDO_connection = 0x060A0023,
    /// <summary>
    /// Codes with top byte 0x08 cover general and application-side failures; 0x08000000 is the
    /// catch-all general error.
    /// </summary>
    [Description("General error")] General_error = 0x08000000,
    [Description("Data cannot be transferred or stored to the application.")] Data_cannot_be_transferred_or_stored_to_the_application = 0x08000020,
    [Description("Data cannot be transferred or stored to the application because of local control.")] Data_cannot_be_transferred_or_stored_to_the_application_because_of_local_control = 0x08000021,
    [Description("Data cannot be transferred or stored to the application because of the present device state.")] Data_cannot_be_transferred_or_stored_to_the_application_because_of_the_present_device_state = 0x08000022,
    [Description("Object dictionary dynamic generation fails or no object dictionary is present (e.g. object dictionary is generated from file and generation fails because of an file error).")] Object_dictionary_dynamic_generation_fails_or_no_object_dictionary_is_present_eg_object_dictionary_is_generated_from_file_and_generation_fails_because_of_an_file_error = 0x08000023,
    /// <summary>
    /// C# allows the trailing comma, so a new member can be appended without touching this line.
    /// </summary>
    [Description("No data available")] No_data_available = 0x08000024,
}
