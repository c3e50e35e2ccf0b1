// Stand-in for the host's automation helpers (torneTec.Common.Automation and
// torneTec.Common.Types.Automation): the STA invoker that marshals automation calls to the thread
// that created an object, the automation flag and the enumerator wrapper.
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Remembers the thread that created it and that thread's SynchronizationContext; calls from
    /// another thread are run through that context and return its result.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();
        public delegate T STACallWrapper<T, A>(A arg);
        public delegate void STACallWrapperVoid();
        public delegate void STACallWrapperVoid<T>(T arg);

        private readonly Thread m_Thread = Thread.CurrentThread;
        private readonly SynchronizationContext m_Context = SynchronizationContext.Current;

        /// <summary>True on a thread other than the creating one when that thread has a context.</summary>
        public bool InvokeRequired
        {
            get { return m_Context != null && Thread.CurrentThread != m_Thread; }
        }

        public T Call<T>(STACallWrapper<T> method)
        {
            T result = default(T);
            Send(() => result = method());
            return result;
        }

        public T Call<T, A>(STACallWrapper<T, A> method, A arg)
        {
            T result = default(T);
            Send(() => result = method(arg));
            return result;
        }

        public void Call(STACallWrapperVoid method)
        {
            Send(() => method());
        }

        public void Call<T>(STACallWrapperVoid<T> method, T arg)
        {
            Send(() => method(arg));
        }

        private void Send(Action action)
        {
            ExceptionDispatchInfo error = null;
            m_Context.Send(delegate
            {
                try { action(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            }, null);
            if (error != null)
            {
                error.Throw();
            }
        }
    }

    /// <summary>
    /// Marks the calling thread as running an automation call until it is disposed.
    /// </summary>
    public class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_Automated;

        private readonly bool m_Previous;
        private bool m_Disposed;

        public AutomationFlag(bool automated)
        {
            m_Previous = s_Automated;
            s_Automated = automated;
        }

        internal static bool IsSet
        {
            get { return s_Automated; }
        }

        public void Dispose()
        {
            if (!m_Disposed)
            {
                s_Automated = m_Previous;
                m_Disposed = true;
            }
        }
    }
}

namespace torneTec.Common.Types.Automation
{
    /// <summary>
    /// Hands out the items of a wrapped enumerator through the non-generic IEnumerator.
    /// </summary>
    public class GenericEnumeratorWrapper : IEnumerator
    {
        private readonly IEnumerator m_Inner;

        public GenericEnumeratorWrapper(IEnumerator inner)
        {
            m_Inner = inner;
        }

        public object Current
        {
            get { return m_Inner.Current; }
        }

        public bool MoveNext()
        {
            return m_Inner.MoveNext();
        }

        public void Reset()
        {
            m_Inner.Reset();
        }
    }
}
