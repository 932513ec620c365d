// Stand-in for the toast plug-in: ShowToast writes the toast to standard output.
namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool isLong)
        {
            System.Console.WriteLine("[toast] " + text);
        }
    }
}
