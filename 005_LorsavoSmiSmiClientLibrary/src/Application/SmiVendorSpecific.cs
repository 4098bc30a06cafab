/*
 * Declares a public class that has no members.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiVendorSpecific
    {
    }
}
