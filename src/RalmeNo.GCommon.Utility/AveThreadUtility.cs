/*
 * Starts actions on named background threads, which do not keep the process alive; the second
 * overload passes a state object to the action. An exception that escapes an action goes unhandled
 * on its thread, which by default ends the process.
 */
using System;
using System.Threading;

namespace RalmeNo.GCommon.Utility
{
    public static class AveThreadUtility
    {
        public static void StartThread(Action action, string name)
        {
            Thread thread = new Thread(new ThreadStart(action));
            thread.Name = name;
            thread.IsBackground = true;
            thread.Start();
        }

        public static void StartThread(Action<object> action, object state, string name, string description)
        {
            Thread thread = new Thread(new ParameterizedThreadStart(action));
            thread.Name = name;
            thread.IsBackground = true;
            thread.Start(state);
        }
    }
}
