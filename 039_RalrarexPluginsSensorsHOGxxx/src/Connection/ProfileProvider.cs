/*
 * Loads an SDL profile from a file for devices with one of two product ids, and returns null in
 * every other case.
 */
using System.IO;
using Ralrarex.Common.Import.Sdl.Loader.V1;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Sdl.Import.Loader;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Connection
{
    public class ProfileProvider : ISdlProfileProvider
    {
        public sdl_core LoadProfile(IDeviceInfo deviceInfo)
        {
            // && binds tighter than ||, so this means (non-null and 0x11) or (non-null and 0x301).
            // A null deviceInfo therefore skips to returning null.
            if (deviceInfo != null && deviceInfo.ProductId == 0x11 || deviceInfo != null && deviceInfo.ProductId == 0x301)
            {
                // A ProductVariantId of 1 picks the HOG820 profile, and any other variant picks
                // the sample-app profile. The path is built from the current working directory, so
                // it depends on where the process was started.
                var profilePath = Path.Combine(Directory.GetCurrentDirectory(), deviceInfo.ProductVariantId ==  0x1 ? @"Plugins\Sensors\HOGxxx\HOG820Profile.sdl" : @"Plugins\Sensors\HOGxxx\9999_HOGxxxSampleApp_01-00-00.sdl");
                SdlProfileLoader sdlProfileLoader = new SdlProfileLoader();

                // A missing file gives null instead of an exception from the loader.
                if (File.Exists(profilePath))
                {
                    return sdlProfileLoader.Load(new FileInfo(profilePath));
                }
            }

            return null;
        }
    }
}
