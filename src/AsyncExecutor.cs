using System;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Runs an action on a thread-pool thread without the caller waiting.
    /// </summary>
    public class AsyncExecutor
    {
        private delegate void AsyncDelegateClass();
        public static void BeginInvoke(Action act)
        {
            // Wrapped in a local delegate type because BeginInvoke on a delegate needs a concrete
            // delegate type.
            AsyncDelegateClass asyncD = new AsyncDelegateClass(act.Invoke);
            asyncD.BeginInvoke(new AsyncCallback(CallBack), null);
        }
        
        private static void CallBack(IAsyncResult result)
        {
            System.Runtime.Remoting.Messaging.AsyncResult asyncR = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            AsyncDelegateClass del = (AsyncDelegateClass)asyncR.AsyncDelegate;
            // EndInvoke releases the async call's resources; an exception thrown by the action is
            // rethrown here on the pool thread and logged.
            try
            {
                del.EndInvoke(result);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), "AsyncExecutor");
            }
        }
    }
}
