using System;
using System.Reflection;

namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

public class SoftwareInfo
{
    private static readonly ILogger Logger = Ralrarex.Plugin.IoLinkMasters.TmgServer.Logger<SoftwareInfo>.Create();

    public string? Copyright
    {
        get
        {
            try
            {
                var attribute = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>();
                // A missing attribute raises a null dereference that the catch turns into an empty
                // string.
                return attribute!.Copyright;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Unable to retrieve information: Copyright");
                return string.Empty;
            }
        }
    }
}
