// Stand-in for Android's log (Android.Util.Log), which only exists on Android: Info writes the tag
// and message to standard error.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static void Info(string tag, string msg)
        {
            Console.Error.WriteLine(tag + ": " + msg);
        }
    }
}
