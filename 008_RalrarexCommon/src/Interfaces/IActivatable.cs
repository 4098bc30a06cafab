/*
 * On/off state switched through Activate and Deactivate and read through IsActive.
 */
namespace Ralrarex.Common.Interfaces
{
    public interface IActivatable
    {
        bool IsActive { get; }

        void Activate();

        void Deactivate();
    }
}
