/*
 * Runs each action on a thread-pool thread, without waiting for it or returning a result.
 */
using System;
using System.Threading;

namespace ZendaLio.Framework.Services.BackgroundThreading
{
    public static class BackgroundExecutor
    {
        public static void Enqueue(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }
    }
}
