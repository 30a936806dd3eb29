// Stand-in for Unity's UnityEngine.Object: not Unity itself, only what the game's scripts call.
// A destroyed object compares equal to null and converts to false; its C# fields stay readable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsGone { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsGone;
            bool bNull = (object)b == null || b.IsGone;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsGone;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineLoop.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Component> found = EngineLoop.ActiveComponents(type);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.ActiveComponents(typeof(T)).Cast<T>().ToArray();
        }
    }
}
