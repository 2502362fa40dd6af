using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic.Callbacks.Internal
{
    /// <summary>
    /// Owns the code unit pointer that BasicTracer.CreateComObject acquired. It holds a reference
    /// on the tracer and counts the object in the tracer's COM object total until Dispose.
    /// </summary>
    internal class ComHandle : IDisposable
    {
        private BasicTracer _owner;
        private IntPtr _pointer;

        internal ComHandle(BasicTracer owner, IntPtr pointer)
        {
            _owner = owner;
            _owner.AddRef();
            _pointer = pointer;
            _owner.TrackComObject(GetType(), 1);
        }

        /// <summary>
        /// Hands the pointer's reference to the caller; Dispose then only ends the tracking.
        /// </summary>
        internal IntPtr Detach()
        {
            IntPtr p = _pointer;
            _pointer = IntPtr.Zero;
            return p;
        }

        public void Dispose()
        {
            if (_owner != null)
            {
                NativeHelpers.ReleaseUnknown(_pointer);
                _pointer = IntPtr.Zero;
                _owner.TrackComObject(GetType(), -1);
                _owner.Release();
                _owner = null;
            }
        }
    }
}
