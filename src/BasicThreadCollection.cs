using System;
using System.Collections;
using FendaLin.Basic.Classic;

namespace FendaLin.Basic
{
    /// <summary>
    /// Represents all created FendaLin Basic for COM threads in an application.
    /// </summary>
    public class BasicThreadCollection : IBasicThreadCollection, ICollection, IEnumerable
    {
        /// <inheritdoc />
        public event EventHandler<TextEventArgs>? DebugTrace;

        private ArrayList _threads_ = new ArrayList();

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicThreadCollection"/> class.
        /// </summary>
        public BasicThreadCollection()
        {
        }

        /// <summary>
        /// Terminates (kills) all application threads that are users of this object.
        /// </summary>
        public bool KillAll()
        {
            // Threads are visited from the last index down, and the lock is held only to pick one,
            // so Kill runs without the lock and threads can remove themselves meanwhile.
            int j = int.MaxValue;
            while (true)
            {
                IBasicThread t = null;
                lock (_threads_.SyncRoot)
                {
                    // If removals shrank the list, the index is clamped to the new last element.
                    if (j >= _threads_.Count)
                        j = _threads_.Count - 1;
                    if (j < 0)
                        break;
                    t = _threads_[j] as IBasicThread;
                    j--;
                }

                // The first thread that fails to stop ends the sweep; the result then reports
                // whether the collection is empty.
                if (!t.Kill())
                    break;
            }

            lock (_threads_.SyncRoot)
                return _threads_.Count == 0;
        }

        /// <summary>
        /// Adds a thread to the collection.
        /// </summary>
        /// <param name="basicThread">The thread to add.</param>
        public void AddBasicThread(IBasicThread basicThread)
        {
            lock (_threads_.SyncRoot)
                _threads_.Add(basicThread);
        }

        /// <summary>
        /// Removes a thread from the collection.
        /// </summary>
        /// <param name="basicThread">The thread to remove.</param>
        public void RemoveBasicThread(IBasicThread basicThread)
        {
            lock (_threads_.SyncRoot)
                _threads_.Remove(basicThread);
        }

        /// <summary>
        /// Tell application to display trace line(s).
        /// </summary>
        public void OnDebugTrace(object sender, TextEventArgs e)
        {
            DebugTrace?.Invoke(sender, e);
        }

        /// <summary>
        /// Get a bool value indicating if it is synchronized.
        /// </summary>
        public bool IsSynchronized { get { return _threads_.IsSynchronized; } }

        /// <summary>
        /// Get a count value indicating the number of threads in the collection.
        /// </summary>
        /// <returns>Count</returns>
        public int Count { get { return _threads_.Count; } }

        /// <summary>
        /// Copy a collection to an array.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _threads_.CopyTo(array, index);
        }

        /// <summary>
        /// Callers enumerating or copying should lock this root, because the enumerator and CopyTo
        /// do not lock.
        /// </summary>
        public object SyncRoot { get { return _threads_.SyncRoot; } }

        public IEnumerator GetEnumerator()
        {
            return _threads_.GetEnumerator();
        }
    }
}
