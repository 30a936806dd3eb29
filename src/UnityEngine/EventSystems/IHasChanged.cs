/*
 * Event-system handler interface requiring HasChanged and AddMutagens methods.
 */
namespace UnityEngine.EventSystems
{
    public interface IHasChanged : IEventSystemHandler
    {

        void HasChanged();
        void AddMutagens();
    }
}
