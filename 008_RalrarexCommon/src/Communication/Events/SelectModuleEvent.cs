namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Asks the main screen to show the module with this id.
    /// </summary>
    public class SelectModuleEvent
    {
        public SelectModuleEvent(string moduleId)
        {
            ModuleId = moduleId;
        }

        public string ModuleId { get; }
    }
}
