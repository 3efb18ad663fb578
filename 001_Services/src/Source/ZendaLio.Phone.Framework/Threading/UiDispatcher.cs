/*
 * Wraps the UI thread's dispatcher: CheckAccess tells whether the caller is on that thread, and
 * BeginInvoke queues an action to run there.
 */
using System;
using System.Windows;

namespace ZendaLio.Framework.Threading
{
    public static class UiDispatcher
    {
        public static bool CheckAccess()
        {
            return Deployment.Current.Dispatcher.CheckAccess();
        }

        public static void BeginInvoke(Action action)
        {
            Deployment.Current.Dispatcher.BeginInvoke(action);
        }
    }
}
