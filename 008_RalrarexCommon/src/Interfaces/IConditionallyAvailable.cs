/*
 * Lets an object report, through a method call, whether it is available.
 */
namespace Ralrarex.Common.Interfaces;

public interface IConditionallyAvailable
{
    bool IsAvailable();
}
