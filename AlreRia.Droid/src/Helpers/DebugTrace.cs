/*
 * MvvmCross trace sink that writes each message to Debug output as tag, level and text separated
 * by colons.
 */
using System;
using System.Diagnostics;
using MvvmCross.Platform.Platform;

namespace AlreRia.Droid.Helpers
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            // The message delegate is run at once, even though the text is only used for the debug
            // output.
            Trace(level, tag, message());
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            Debug.WriteLine(tag + ":" + level + ":" + message);
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            // string.Format throws a FormatException when the message names more placeholders than
            // args supplies.
            Trace(level, tag, string.Format(message, args));
        }
    }
}
