/*
 * Validator that reports every license key as unlicensed, whatever its value.
 */
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Ui.Services {
	internal class NullLicenseValidator : ILicenseValidator {
		public bool IsLicensed(string licenseKey) {
			return false;
		}
	}
}
