// Stand-in for UnityEngine's logger: Debug.unityLogger.Log writes the tag and message to standard output.
namespace UnityEngine
{
    public class Logger
    {
        public void Log(string tag, object message)
        {
            System.Console.WriteLine(tag + ": " + message);
        }
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
    }
}
