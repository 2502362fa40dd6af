using System;
using System.Collections.Generic;
using System.Threading;

namespace FendaLin.Basic
{
    /// <summary>
    /// Represents an object of a <see cref="SynchronizationContext"/> with messages processed while waiting for an event to occur.
    /// </summary>
    public class BasicThread : SynchronizationContext, IDisposable
    {
        private Thread _thr_;
        private BasicNoUIObj _basicNoUIObj_;
        private bool _killThr_;
        private Queue<WorkItem> _queue_ = new Queue<WorkItem>();
        private Semaphore _receivedOrPostedCallbacks_ = new Semaphore(0, int.MaxValue);
        private ManualResetEvent _allItemsProcessed_ = new ManualResetEvent(false);
        private object _thisLock_ = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicThread"/> class.
        /// </summary>
        public BasicThread()
        {
            // The constructor blocks on this handle until the worker thread has built its engine
            // object and installed itself as the synchronization context, so posts made right
            // after construction find a ready loop.
            using (EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.AutoReset))
            {
                _thr_ = new Thread(delegate ()
                {
                    // The engine object is created on the worker thread so that it belongs to that
                    // thread; the local copy lets the finally block dispose it even if the field
                    // changes.
                    BasicNoUIObj basicNoUIObj = _basicNoUIObj_ = new BasicNoUIObj();

                    try
                    {
                        SynchronizationContext.SetSynchronizationContext(this);
                        // While a script runs, the engine raises DoEvents; pumping queued work
                        // items here keeps Post and Send serviced during long script execution,
                        // and a pending kill stops the script by clearing Run.
                        _basicNoUIObj_.DoEvents += delegate (object? sender, EventArgs e)
                        {
                            Thread.Yield();
                            Util.DoEvents();
                            // A zero timeout drains only the items already signalled and returns
                            // at once, so the script is not stalled.
                            MessageLoop(0);

                            if (_killThr_)
                                _basicNoUIObj_.Run = false;
                        };
                        ready.Set();
                        // Between scripts the loop polls every 50 ms so that the kill flag is
                        // noticed within that interval even when nothing is posted.
                        while (!_killThr_)
                            MessageLoop(50);
                    }
                    finally
                    {
                        basicNoUIObj?.Dispose();
                    }
                });

                _thr_.Start();
                ready.WaitOne();
            } // using (EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.AutoReset))
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="BasicThread"/> is reclaimed by garbage collection.
        /// </summary>
        ~BasicThread()
        {
            try
            {
                Dispose(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="BasicThread"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="BasicThread"/>.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Kill runs on both the dispose and finalizer paths; the wait handles are disposed
            // only when disposing, since during finalization they may already be finalized, and
            // only once the worker has ended, since a running work item still uses them.
            // The null check makes a second Dispose call do nothing.
            if (Kill() && disposing && _receivedOrPostedCallbacks_ != null)
            {
                _receivedOrPostedCallbacks_.Dispose();
                _receivedOrPostedCallbacks_ = null!;
                _allItemsProcessed_.Dispose();
                _allItemsProcessed_ = null!;
            }
        }

        /// <summary>
        /// Flags the message loop of this thread to stop and waits for the thread to end up to timeout
        /// milliseconds. Applications should call <see cref="Kill"/> to
        /// destroy <see cref="BasicThread"/> objects when they are done using them.
        /// </summary>
        /// <param name="timeout">Specifies the time in milliseconds that this function waits for thread
        /// to stop.</param>
        /// <returns>If the thread has been destroyed or it cannot be destroyed returns true. If the
        /// thread could not be destroyed in the specified time returns false.</returns>
        public bool Kill(int timeout = 1000)
        {
            if (_thr_ != null)
            {
                // The flag is read by the worker loop without a lock; setting it and then joining
                // gives the thread up to the timeout to leave its loop.
                _killThr_ = true;
                // On timeout the thread reference is kept, so a later Kill call can wait again.
                if (!_thr_.Join(timeout))
                    return false;
                _thr_ = null!;
            }

            return true;
        }

        /// <summary>
        /// Asynchronously executes the specified <paramref name="action"/> on this thread's event loop
        /// and then invokes the specified <paramref name="completed"/> on the caller's context.
        /// </summary>
        /// <param name="action">The action or action chain to execute on this thread's event loop.</param>
        /// <param name="completed">An action that will be executed after the action with the exception
        /// it threw, or null.</param>
        public void PostAction(Action<BasicNoUIObj> action, Action<Exception> completed = null)
        {
            // The caller's context is captured here because completed must run back on it; a
            // caller with no context gets the default one, which runs completed on the pool.
            SynchronizationContext sc = SynchronizationContext.Current ?? new SynchronizationContext();
            Post(delegate (object? state)
            {
                Exception error = null;
                try
                {
                    action(_basicNoUIObj_);
                }
                catch (Exception e)
                {
                    error = e;
                }

                // Exceptions from action never escape onto the worker thread; they are handed to
                // completed, or dropped when completed is null.
                if (completed != null)
                    sc.Post(delegate (object? state2) { completed(error); }, null);
            }, null);
        }

        /// <summary>
        /// Executes the action on this thread's event loop and blocks until it completes.
        /// </summary>
        /// <param name="action">The action or action chain to execute on this thread's event loop.</param>
        public void SendAction(Action<BasicNoUIObj> action)
        {
            Send(delegate (object? state) { action(_basicNoUIObj_); }, null);
        }

        /// <summary>
        /// Dispatches an asynchronous message to a synchronization context.
        /// </summary>
        /// <param name="d">The <see cref="SendOrPostCallback"/> delegate to call.</param>
        /// <param name="state">The object passed to the delegate.</param>
        public override void Post(SendOrPostCallback d, object? state)
        {
            Push(d, state);
        }

        /// <summary>
        /// Dispatches a synchronous message to a synchronization context while blocking the caller.
        /// </summary>
        /// <param name="d">The <see cref="SendOrPostCallback"/> delegate to call.</param>
        /// <param name="state">The object passed to the delegate.</param>
        public override void Send(SendOrPostCallback d, object state)
        {
            // Send blocks the caller until the item has run and rethrows its exception on the
            // caller's thread. Each Send waits on its own event.
            using (ManualResetEvent processed = new ManualResetEvent(false))
                Push(d, state, processed).WaitAndThrowIfException();
        }

        /// <summary>
        /// Returns this synchronization context.
        /// </summary>
        public override SynchronizationContext CreateCopy()
        {
            // Copies return the same instance so that every captured context posts into this one
            // queue.
            return this;
        }

        private WorkItem Push(SendOrPostCallback d, object state, ManualResetEvent wait_handle = null)
        {
            WorkItem item = new WorkItem(d, state, wait_handle);
            lock (_queue_)
                _queue_.Enqueue(item);
            // One semaphore count is released per enqueued item, so the counts and the queue
            // length stay in step.
            _receivedOrPostedCallbacks_.Release();
            return item;
        }

        private void MessageLoop(int timeout)
        {
            while (!_killThr_)
            {
                _basicNoUIObj_.SynchronizeHeartbeat();
                // On timeout the loop returns to its caller, which rechecks the kill flag.
                if (!_receivedOrPostedCallbacks_.WaitOne(timeout))
                    break;

                WorkItem item = null;
                lock (_queue_)
                    if (_queue_.Count > 0)
                        item = _queue_.Dequeue();
                // A count with an empty queue is treated as nothing to do and ends this pass.
                if (item == null)
                    break;

                item.Execute();
            }
        }

        internal class WorkItem
        {
            private object? state_;
            private SendOrPostCallback callback_;
            private Exception? exception_;
            private ManualResetEvent wait_handle_;

            public WorkItem(SendOrPostCallback callback, object? state, ManualResetEvent wait_handle)
            {
                callback_ = callback;
                this.state_ = state;
                this.wait_handle_ = wait_handle;
            }

            public void Execute()
            {
                // Posted items have no wait handle and let exceptions propagate into the message
                // loop; sent items capture the exception so it can be rethrown to the blocked
                // caller.
                if (wait_handle_ == null)
                {
                    callback_(state_);
                }
                else
                {
                    try
                    {
                        callback_(state_);
                    }
                    catch (Exception exception)
                    {
                        exception_ = exception;
                    }
                    finally
                    {
                        // The handle is always signalled, even after a failure, so the waiting
                        // sender is released.
                        wait_handle_.Set();
                    }
                }
            }

            public void WaitAndThrowIfException()
            {
                wait_handle_.WaitOne();
                if (exception_ != null)
                    throw exception_;
            }
        }

    } // public class BasicThread : SynchronizationContext, IDisposable
} // namespace FendaLin.Basic
