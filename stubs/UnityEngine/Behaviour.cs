// Stand-in for Unity's Behaviour: not Unity itself. A disabled behaviour gets no messages.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
