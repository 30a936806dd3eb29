// Stand-in for Unity's Debug: not Unity itself. The log goes to standard error, as Unity's goes to its
// console.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
