/*
 * Builds the MasterInfo for a master at a given IP. It fetches the master's /support web page over
 * HTTP and pulls the model name, serial number, hardware version and MAC address out of the HTML
 * with regular expressions. Each field that is not found keeps a fallback: the IP as identifier,
 * "Comtrol" as model name, a random GUID as serial number and "?" as version. A failed request is
 * logged, and the fallbacks are used. The model name then picks the image resource URI.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Nito.AsyncEx;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    public class MasterInfoReader : IMasterInfoReader
    {
        /// <summary>
        /// A WPF pack URI into this assembly's Resources folder; image file names are appended to
        /// it.
        /// </summary>
        private static readonly string BaseResourcePath =
            $"pack://application:,,,/{Assembly.GetExecutingAssembly().GetName().Name};component{Path.AltDirectorySeparatorChar}Resources{Path.AltDirectorySeparatorChar}";

        private static readonly ILogger Logger = Logger<MasterInfoReader>.Create();

        public MasterInfo ReadMasterInfo(string ip)
        {
            // AsyncContext.Run runs the async fetch on a single-threaded context and blocks the
            // caller until it completes or times out.
            return AsyncContext.Run(() => GetIdentifier(ip));
        }

        private async Task<MasterInfo> GetIdentifier(string ip)
        {
            var identifier = ip;
            var modelName = "Comtrol";
            // A new GUID on every call, so without a readable page the serial number differs on
            // each read.
            var serialNumber = Guid.NewGuid().ToString();
            var version = "?";

            //try retrieving the support page
            try
            {
                var httpClient = new HttpClient();
                httpClient.Timeout = TimeSpan.FromSeconds(15);
                // The status code is not checked. An error page is parsed like any other page, and
                // its fields simply fail to match.
                var response = await httpClient.GetAsync(new UriBuilder("http://" + identifier + "/support").Uri);

                var responseString = await response.Content.ReadAsStringAsync();
                httpClient.Dispose();
                // The lazy [\s\S]*? lets the model name span line breaks and stop at the first
                // closing div.
                var nameMatch = Regex.Match(responseString, "<div id=\"modelname\">(?'Name'[\\s\\S]*?)<\\/div>");
                if (nameMatch.Success)
                {
                    modelName = nameMatch.Groups["Name"].Value.Trim();
                }

                // The label and value cells may share a line or be split by a line break. The
                // value is the text up to the last </td> on its line.
                var serialNrMath =
                    Regex.Match(responseString, "<td>Serial Number.*(\\r\\n)?\\s*<td>(?'Name'.*)</td>");
                if (serialNrMath.Success)
                {
                    serialNumber = serialNrMath.Groups["Name"].Value;
                }

                var hardwareMatch =
                    Regex.Match(responseString, "<td>Hardware Version.*(\\r\\n)?\\s*<td>(?'Name'.*)</td>");
                if (hardwareMatch.Success)
                {
                    version = hardwareMatch.Groups["Name"].Value;
                }

                var macMatch =
                    Regex.Match(responseString, "<td>MAC Address.*(\\r\\n)?\\s*<td>(?'Name'.*)</td>");
                if (macMatch.Success)
                {
                    // When found, the MAC address replaces the IP as the identifier.
                    identifier = macMatch.Groups["Name"].Value;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Fields already matched are kept, and
                // the rest keep their fallbacks.
                Logger.Error(ex, "Error while creating a web request");
            }

            var imageUri = GetImageResourceUri(modelName);
            return new MasterInfo(
                modelName: modelName,
                version: version,
                serialNumber: serialNumber,
                identifier: identifier,
                masterType: "IOLINKMASTERTYPE_COMTROL_ETHERNET8PORT",
                imageUri: imageUri);
        }

        private static string GetImageResourceUri(string modelName)
        {
            // Contains is case-sensitive, and IP20 is checked first, so a name with both markers
            // gets the IP20 image. The fallback name "Comtrol" matches neither and yields null.
            var isIp20 = modelName.Contains("IP20");
            var isIp67 = modelName.Contains("IP67");

            if (isIp20)
            {
                return BaseResourcePath + "ComtrolMaster_IP20.png";
            }

            if (isIp67)
            {
                return BaseResourcePath + "ComtrolMaster_IP67.png";
            }

            return null;
        }
    }
}
