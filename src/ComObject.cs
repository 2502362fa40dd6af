/*
 * Wraps a raw COM interface pointer and calls its members by late binding through reflection. A
 * runtime wrapper for the pointer is created lazily by Object. MethPA, PropGetPA and PropSetPA
 * trace each call through the loader and pass failures to ThrowTranslatedException, which may
 * record an Error that ReportError later attaches. The object holds the pointer and a loader
 * reference until Dispose releases them, or until ReleasePointer hands the pointer to the caller.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using FendaLin.Basic.Classic;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// Provides access to a COM object extension.
    /// </summary>
    public class ComObject : IDisposable
    {
        /// <summary>
        /// The constructor takes a reference on the loader and Dispose(true) gives it back; a null
        /// value marks an already disposed object.
        /// </summary>
        private BasicTracer? _loader_;
        /// <summary>
        /// This object owns the pointer until ReleasePointer hands it out, ReplacePointer swaps it,
        /// or Dispose releases it.
        /// </summary>
        private IntPtr _pDisp_;
        private object? _object_;
        private string _prefix_;
        internal readonly IFire fire;
        /// <summary>
        /// Names a property on the wrapped object that may return a more detailed exception after a
        /// failed call; null turns that lookup off.
        /// </summary>
        private string? _lastexception_;
        /// <summary>
        /// Set by ThrowTranslatedException and cleared at the start of every traced call, so
        /// ReportError only sees details from the latest call.
        /// </summary>
        private Error? _error_;

        internal ComObject(BasicTracer loader, IntPtr pDisp, string prefix, IFire fire, string? lastexception)
        {
            _loader_ = loader;
            // This reference stays held for the object's lifetime and is given back by
            // Dispose(true).
            _loader_.AddRef();
            _pDisp_ = pDisp;
            _prefix_ = prefix;
            this.fire = fire;
            _lastexception_ = lastexception;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the <see cref="ComObject"/> is
        /// reclaimed by garbage collection.
        /// </summary>
        ~ComObject()
        {
            try
            {
                // Exceptions are swallowed so the finalizer thread never sees one.
                Dispose(false);
            }
            catch
            {
            }
        }

        internal BasicTracer Loader { get { return _loader_!; } }

        internal void ReplacePointer(IntPtr pDisp)
        {
            // The old pointer and wrapper are dropped first, and the new pointer is then owned by
            // this object.
            NativeHelpers.ReleaseUnknown(ReleasePointer());
            _pDisp_ = pDisp;
        }

        internal IntPtr ReleasePointer()
        {
            // Ownership moves to the caller. Zeroing the field stops Dispose from releasing the
            // same pointer a second time, so the caller becomes responsible for its release.
            IntPtr ret = _pDisp_;
            _pDisp_ = IntPtr.Zero;
            if (_object_ != null)
            {
                Marshal.FinalReleaseComObject(_object_);
                _object_ = null;
            }

            return ret;
        }

        /// <summary>
        /// Gets the value of COM object.
        /// </summary>
        public object Object { get { return _object_ ??= Marshal.GetObjectForIUnknown(_pDisp_); } }

        private void ThrowTranslatedException(Exception e)
        {
            // Nested TargetInvocationExceptions are peeled down to the innermost cause. This only
            // happens when the outer exception is one.
            bool wasTargetInvocationException = e is TargetInvocationException && e.InnerException != null;
            if (wasTargetInvocationException)
                for ( ; e is TargetInvocationException && e.InnerException != null; )
                    e = e.InnerException;

            COMException? ce = e as COMException;
            if (ce != null)
            {
                // These error codes, or 0x80004005 paired with exactly this message, become a
                // TerminatedException. All other COM errors continue to the checks below.
                if (ce.ErrorCode == unchecked((int)0x800427DA)
                    || ce.ErrorCode == unchecked((int)0x800A27DA)
                    || (ce.ErrorCode == unchecked((int)0x80004005) && ce.Message == "Basic call failed.")
                    )
                    throw new TerminatedException(ce);
            } // if (ce != null)

            // A failure that did not come through reflection returns from here, so the caller's
            // bare throw rethrows the original exception.
            if (wasTargetInvocationException)
            {
                if (_lastexception_ != null)
                {
                    Exception? exc = null;
                    // A failure while reading that property is ignored, and the unwrapped cause is
                    // thrown instead.
                    try { exc = GetPropertyValue(_lastexception_, new object[0]) as Exception; }
                    catch { }
                    if (exc != null)
                    {
                        // The error pairs the unwrapped cause with the fetched exception.
                        // ReportError matches on the fetched exception to add these details.
                        _error_ = new Error(e, exc);
                        e = exc;
                    }
                }

                throw e;
            }
        }

        internal static ComObject? ConvertToComObject(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            // A zero pointer gives null instead of a wrapper, so no loader reference is taken.
            return pDisp == IntPtr.Zero ? null : new ComObject(loader, pDisp, "ComObject.", fire, null);
        }

        internal object? CallMethod(string name, params object[]? args)
        {
            return InvokeMember(name, args);
        }

        internal virtual object? InvokeMember(string name, object[]? args)
        {
            ParameterModifier[]? paramMods = null;
            // Marking each argument as by-reference lets COM write ref or out values back into
            // args. With null or empty args, no modifiers are passed.
            if (args != null && args.Length > 0)
            {
                ParameterModifier mod = new ParameterModifier(args.Length);
                for (int i = 0; i < args.Length; i++)
                    mod[i] = true;
                paramMods = new ParameterModifier[] { mod } ;
            }

            // Reading Object first creates _object_ before it is used as the target. The flags
            // accept either a method or a property getter, and names match case-insensitively.
            return Object!.GetType().InvokeMember(
                name,
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetProperty,
                null, _object_, args, paramMods, null, null
                );
        }

        internal object? GetPropertyParams(string name, params object[]? args)
        {
            return GetPropertyValue(name, args);
        }

        internal object? GetPropertyValue(string name, object[]? args)
        {
            return Object!.GetType().InvokeMember(
                name,
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
                null, _object_, args
                );
        }

        internal void PutProperty(string name, params object[]? args)
        {
            PutPropertyValue(name, args);
        }

        internal void PutPropertyValue(string name, object[]? args)
        {
            // PutDispProperty is a by-value assignment, whereas PropSetPA's default
            // PutRefDispProperty assigns by reference.
            SetMember(name, BindingFlags.PutDispProperty, args);
        }

        internal void PutRefProperty(string name, params object[]? args)
        {
            PropSetPA(name, args);
        }

        internal void SetMember(string name, BindingFlags bindingflags, object[]? args)
        {
            Object!.GetType().InvokeMember(
                name,
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | bindingflags,
                null, _object_, args
                );
        }

        protected internal virtual object? MethPA(string name, object[]? args)
        {
            _error_ = null;
            // Action-category scope. While tracing, the member name is logged, followed by each
            // argument as Parm1, Parm2 and so on.
            using (TraceScope ctx = _loader_!.BeginScope(TraceConstants.Action, true))
            {
                try
                {
                    if (ctx.Tracing)
                    {
                        _loader_.TraceEnter(_prefix_ + name);
                        if (args != null)
                        {
                            int j = 0;
                            foreach (object? arg in args)
                                _loader_.LogValue("Parm" + (++j).ToString(), arg, true);
                        } // if (args != null)
                    }

                    object? ret = null;
                    try
                    {
                        ret = InvokeMember(name, args);
                    }
                    catch (Exception e)
                    {
                        ThrowTranslatedException(e);
                        // This rethrow runs only when ThrowTranslatedException returned, meaning the
                        // exception was not translated.
                        throw;
                    }

                    // The result is logged only when the call succeeded, because failures leave
                    // this block by throwing.
                    if (ctx.Tracing)
                        _loader_.LogResult(ret);

                    return ret;
                }
                catch (Exception e)
                {
                    // The outer catch logs every failure, including ones thrown by
                    // ThrowTranslatedException, and then rethrows it unchanged.
                    _loader_.LogException(e);
                    throw;
                }
            }
        }

        protected internal virtual object? PropGet(string name, params object[]? args)
        {
            return PropGetPA(name, args);
        }

        protected internal virtual object? PropGetPA(string name, object[]? args)
        {
            _error_ = null;
            // Getters trace under the Query category, while methods and setters use Action.
            using (TraceScope ctx = _loader_!.BeginScope(TraceConstants.Query, true))
            {
                try
                {
                    if (ctx.Tracing)
                        _loader_.TraceEnter(_prefix_ + name + " [Get]");

                    object? ret = null;
                    try
                    {
                        ret = GetPropertyValue(name, args);
                    }
                    catch (Exception e)
                    {
                        // Same pattern as MethPA: the bare throw only runs when the exception was
                        // not translated.
                        ThrowTranslatedException(e);
                        throw;
                    }

                    if (ctx.Tracing)
                        _loader_.LogResult(ret);

                    return ret;
                }
                catch (Exception e)
                {
                    _loader_.LogException(e);
                    throw;
                }
            }
        }

        protected internal virtual void PropLet(string name, params object[]? args)
        {
            PropLetPA(name, args);
        }

        protected internal virtual void PropLetPA(string name, object[]? args)
        {
            // Let assigns by value. PropSet and PutRefProperty go through the by-reference
            // overload instead.
            PropSetPA(name, BindingFlags.PutDispProperty, args);
        }

        protected internal virtual void PropSet(string name, params object[]? args)
        {
            PropSetPA(name, args);
        }

        protected internal virtual void PropSetPA(string name, object[]? args)
        {
            PropSetPA(name, BindingFlags.PutRefDispProperty, args);
        }

        protected internal virtual void PropSetPA(string name, BindingFlags bindingflags, object[]? args)
        {
            _error_ = null;
            using (TraceScope ctx = _loader_!.BeginScope(TraceConstants.Action, true))
            {
                try
                {
                    if (ctx.Tracing)
                        _loader_.TraceEnter(_prefix_ + name + " [Let]");
                    if (ctx.Tracing && args != null)
                    {
                        int j = 0;
                        // Because j is incremented after use, arguments here are logged starting
                        // at Parm0.
                        foreach (object? arg in args)
                            _loader_.LogValue("Parm" + (j++).ToString(), arg, true);
                    }

                    try
                    {
                        // Setters have no result, so nothing is logged after a successful call.
                        SetMember(name, bindingflags, args);
                    }
                    catch (Exception e)
                    {
                        ThrowTranslatedException(e);
                        throw;
                    }
                }
                catch (Exception e)
                {
                    _loader_.LogException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reports an error to the script handler.
        /// </summary>
        /// <param name="err">The error object.</param>
        public bool ReportError(Exception err)
        {
            // An exception thrown by ThrowTranslatedException is reported wrapped with its recorded
            // error details; any other exception is reported as it is.
            return fire.ReportError(_error_ != null && _error_.InnerException == err ? new ErrorException(_error_, err) : err);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ComObject"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ComObject"/>.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check makes a second Dispose call do nothing. The pointer, the wrapper
                // and the loader reference are each released once, in that order.
                if (_loader_ != null)
                {
                    if (_pDisp_ != IntPtr.Zero)
                    {
                        Marshal.Release(_pDisp_);
                        _pDisp_ = IntPtr.Zero;
                    }

                    if (_object_ != null)
                    {
                        Marshal.FinalReleaseComObject(_object_);
                        _object_ = null;
                    }

                    _loader_.Release();
                    _loader_ = null;
                } // if (_loader_ != null)
            } // if (disposing)
        }

    } // public class ComObject : IDisposable
} // namespace FendaLin.Basic
