/*
 * Runs a dedicated STA thread with a Windows Forms message loop that works off queued invoke
 * callbacks whenever the loop goes idle. Start creates the thread and blocks until ThreadMain has
 * added it to the thread collection. ThreadMain then runs Application.Run, and OnIdle switches
 * between processing callbacks and pumping messages. A kill is a shared flag: ShouldExit lets
 * TickHandler clear it before ending the loop, and Kill waits for the thread from outside. Mutable
 * fields are read and written under a lock on the instance.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FendaLin;

namespace FendaLin.Basic.Internal
{
  class BasicThread2 : SynchronizeInvoke, IBasicThread
  {
    #region Delegates
    public delegate void ThreadEventHandler(BasicThread2 basicThread);
    public ThreadEventHandler StartedHandler;
    public ThreadEventHandler StoppedHandler;
    public ThreadEventHandler TickHandler;
    #endregion

    #region Constructor
    public BasicThread2(IBasicThreadCollection basicThreadCollection)
    {
      _basicThreadCollection = basicThreadCollection;
    }
    #endregion

    #region Public methods
    public void ClearKillRequest()
    {
      KillRequested = false;
    }

    /// <summary>
    /// Processes queued callbacks for about 10 ms at most. It stops early when ProcessOneCallback
    /// reports false or when an exit is due.
    /// </summary>
    public void ProcessCallbacks()
    {
      DateTime startTime = DateTime.Now;

      while(!ShouldExit())
      {
        if(ProcessOneCallback() == false)
          break;
        if(DateTime.Now.Subtract(startTime).TotalMilliseconds > 10)
          break;
      }
    }

    public override Thread GetThread()
    {
      lock(this) { return _thread; }
    }

    public void Start()
    {
      lock(this)
      {
        // Calling Start again while a thread is recorded does nothing and does not wait.
        if(_thread != null)
          return;
        _thread = new Thread(new ThreadStart(ThreadMain));
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'Thread.SetApartmentState(ApartmentState)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
        _thread.SetApartmentState(ApartmentState.STA);
#pragma warning restore CA1416
      }
      _thread.Start();
      // Waits until ThreadMain has run OnThreadStart, so the thread is already in the collection
      // when Start returns.
      _startedEvent.WaitOne();
    }
    #endregion

    #region Protected methods
    protected bool KillRequested
    {
      get
      {
        lock(this) { return _killRequested; }
      }
      set
      {
        lock(this) { _killRequested = value; }
      }
    }

    protected bool ShouldExit()
    {
      if(KillRequested == true)
      {
        OnTick();
        // The OnTick method can set KillRequested to false, so we check it separately here.
        if(KillRequested == true)
        {
          // Makes Application.Run in ThreadMain return, which then leads to OnThreadEnd.
          Application.ExitThread();
          return true;
        }
      }

      return false;
    }

    protected override void OnBeginInvoke()
    {
      // Wakes OnIdle from its 50 ms wait as soon as a callback is queued.
      _invokeEvent.Set();
    }

    protected virtual void OnThreadStart()
    {
      _basicThreadCollection.AddBasicThread(this);
      if(StartedHandler != null)
        StartedHandler(this);
    }

    protected virtual void OnThreadEnd()
    {
      if(StoppedHandler != null)
        StoppedHandler(this);
      _basicThreadCollection.RemoveBasicThread(this);
    }

    protected virtual void OnTick()
    {
      if(TickHandler != null)
        TickHandler(this);
    }

    protected virtual void ThreadMain()
    {
      OnThreadStart();
      _startedEvent.Set();
      EventHandler idleHandler = new EventHandler(OnIdle);
      Application.Idle += idleHandler;
      Application.Run();
      Application.Idle -= idleHandler;
      // Cleared before OnThreadEnd runs, so IsAlive already reads false inside StoppedHandler.
      lock(this)
        _thread = null;
      OnThreadEnd();
    }

    void OnIdle(object sender, EventArgs e)
    {
      DateTime startTime = DateTime.Now;

      while(!ShouldExit())
      {
        // While callbacks keep coming, messages are pumped after every 50 ms of continuous work.
        // When the queue is empty, it waits up to 50 ms for a new invoke and pumps messages only
        // if that wait times out.
        if(ProcessOneCallback() == true)
        {
          if(DateTime.Now.Subtract(startTime).TotalMilliseconds > 50)
          {
            NativeHelpers.PumpMessages();
            startTime = DateTime.Now;
          }
        }
        else
        {
          if(_invokeEvent.WaitOne(50 /* milliseconds */, false) == false)
          {
            NativeHelpers.PumpMessages();
            startTime = DateTime.Now;
          }
        }
      }
    }
    #endregion

    #region IBasicThread Members

    public IBasicThreadCollection BasicThreadCollection
    {
      get { lock(this) { return _basicThreadCollection; } }
    }

    public bool InKill
    {
      get { lock(this) { return _inKill; } }
    }

    public bool IsAlive
    {
      get { lock(this) { return _thread != null; } }
    }

    public bool Kill()
    {
      // When InvokeRequired is false, Kill only sets the flag and returns at once. The loop picks
      // the flag up at its next ShouldExit check, because joining here would block the very thread
      // being stopped.
      if(InvokeRequired == false)
      {
        KillRequested = true;
        return true;
      }

      Thread thread = null;
      lock(this)
      {
        if(_thread == null)
          return KillRequested;
        thread = _thread;
      }

      lock(this)
        _inKill = true;
      KillRequested = true;
      // Joins in 100 ms steps and pumps the caller's messages between them. It stops when the
      // thread ends or when a TickHandler clears the request through ClearKillRequest.
      while(KillRequested == true)
      {
        NativeHelpers.PumpMessages();
        if(thread.Join(100))
          break;
      }
      lock(this)
      {
        _inKill = false;
        // Handles a thread that is dead but still recorded by removing it from the collection and
        // forgetting it.
        if(_thread != null && !_thread.IsAlive)
        {
          _basicThreadCollection.RemoveBasicThread(this);
          _thread = null;
        }
      }

      // True when the kill stood, and false when a TickHandler cancelled it.
      return KillRequested;
    }

    #endregion

    #region Private instance fields
    private IBasicThreadCollection _basicThreadCollection;
    private Thread _thread;
    private bool _killRequested;
    private bool _inKill;
    private AutoResetEvent _startedEvent = new AutoResetEvent(false);
    private AutoResetEvent _invokeEvent = new AutoResetEvent(false);
    #endregion
  }
}
