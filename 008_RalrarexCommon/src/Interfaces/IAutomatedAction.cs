/*
 * Action whose one member, Initialize, runs asynchronously and returns a Task.
 */
namespace Ralrarex.Common.Interfaces;

public interface IAutomatedAction
{
    Task Initialize();
}
