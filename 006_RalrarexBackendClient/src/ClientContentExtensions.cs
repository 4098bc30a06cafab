/*
 * Gets the content entries for the help-video id, using the links file name as context, then
 * downloads the first entry to the system temp folder as videolinks.json, or returns null if no
 * entries come back.
 */
using Ralrarex.Backend.Contracts;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Client
{
    public static class ClientContentExtensions
    {
        internal static string VideoLinksFileName = "videolinks.json";
        public static async Task<FileInfo> DownloadVideoLinks(this IContentClient contentClient)
        {
            var links = await contentClient.GetContent(Constants.HelpVideoContentId, VideoLinksFileName);
            if (links.Any())
                return await FileDownloadHelper.DownloadFile(links.First().DownloadUri, VideoLinksFileName, new DirectoryInfo(Path.GetTempPath()));

            return null;
        }
    }
}
