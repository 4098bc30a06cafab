/*
 * Carries four flags telling whether a work or a personal account exists and whether each of them
 * may be used.
 */
namespace Ralrarex.Backend.Contracts
{
    public class AccountCheck
    {
        public bool WorkAccountExists { get; set; }

        public bool PersonalAccountExists { get; set; }

        public bool CanUseWorkAccount { get; set; }

        public bool CanUsePersonalAccount { get; set; }
    }
}
