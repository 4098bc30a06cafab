/*
 * Form an IODD file comes in: a zip archive or plain XML.
 */
namespace Ralrarex.Common.Import.IoLink;

public enum IoddFileType
{
    Unknown,
    Zip,
    Xml
}
