// Stand-in for Unity's Event: not Unity itself. current is the last key event the host gave.
namespace UnityEngine
{
    public class Event
    {
        public static Event current { get; internal set; } = new Event();

        public bool isKey { get; internal set; }

        public KeyCode keyCode { get; internal set; }
    }
}
