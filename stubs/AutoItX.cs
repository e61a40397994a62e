// Stand-in for AutoItX.Dotnet, which no registry serves and which drives Windows windows only:
// each member writes one console line that says what it was asked to do.
using System;

namespace AutoIt
{
    public static class AutoItX
    {
        public static void WinActivate(string title, string text)
        {
            Console.WriteLine("AutoIt: activate window \"" + title + "\"");
        }

        public static void WinWaitActive(string title, string text, int timeout)
        {
            Console.WriteLine("AutoIt: wait for window \"" + title + "\" to be active (timeout " + timeout + ")");
        }

        public static void ControlClick(string title, string text, string control, string button, int clicks)
        {
            Console.WriteLine("AutoIt: " + button + " click x" + clicks + " on control " + control + " in window \"" + title + "\"");
        }

        public static void Send(string keys)
        {
            Console.WriteLine("AutoIt: send keys " + keys);
        }
    }
}
