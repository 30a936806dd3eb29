// Stand-in for Unity's Component: not Unity itself, only what the game's scripts call.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly long serial = nextSerial++;
        private static long nextSerial;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        internal override bool IsGone { get { return destroyed || owner == null || owner.destroyed; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }
    }
}
