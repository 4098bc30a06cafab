/*
 * Data holder for one component's licence details; each settable string property starts as null.
 */
namespace Ralrarex.Common.Licensing
{
    public class OpenSourceLicenseInfo
    {
        public OpenSourceLicenseInfo()
        {
        }

        public string ComponentName { get; set; }
        public string LicenseName { get; set; }
        public string Source { get; set; }
        public string LicenseText { get; set; }
    }
}
