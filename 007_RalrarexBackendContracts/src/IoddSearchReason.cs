/*
 * Lists why an IODD search is made; values start at 1, so 0 matches no member.
 */
namespace Ralrarex.Backend.Contracts
{
    public enum IoddSearchReason
    {
        IoddMissing = 1,
        ManualInstall = 2,
        UpdateCheck = 3
    }
}
