/*
 * Runs a stored delegate with stored arguments and reports the outcome through IAsyncResult.
 * ExecuteInvoke sets Result and IsCompleted under a lock on the instance and then signals
 * AsyncWaitHandle, so a thread woken by the handle sees the finished state.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;

namespace FendaLin.Basic.Internal
{
  [Serializable]
  class AsyncInvokeResult : IAsyncResult
  {
    public AsyncInvokeResult(Delegate method, object[] args)
    {
      _method = method;
      _args = args;
    }

    public void ExecuteInvoke()
    {
      try
      {
        // DynamicInvoke wraps any exception thrown by the target in TargetInvocationException.
        // That wrapper is what Result returns.
        object result = _method.DynamicInvoke(_args);
        lock(this)
        {
          _result = result;
          _completed = true;
        }
      }
      catch(Exception ex)
      {
        lock(this)
        {
          _result = ex;
          _completed = true;
        }
      }
      // Set only after _result and _completed are stored, for both success and failure.
      _event.Set();
    }

    public object Result
    {
      get
      {
        lock(this) { return _result; }
      }
    }

    #region IAsyncResult Members

    public object AsyncState
    {
      get { return null; }
    }

    public System.Threading.WaitHandle AsyncWaitHandle
    {
      get { return _event; }
    }

    public bool CompletedSynchronously
    {
      get { return false; }
    }

    public bool IsCompleted
    {
      get { lock(this) { return _completed; } }
    }
    #endregion

    [NonSerialized]
    private ManualResetEvent _event = new ManualResetEvent(false);
    private Delegate _method;
    private object[] _args;
    private bool _completed;
    private object _result;
  }
}
