/*
 * Wraps the object a query returns; ConvertToResult gives null for a zero pointer, and the result
 * exists only through that factory.
 */
using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// The result of a query.
    /// </summary>
    public class Result : ComObject
    {
        private Result(BasicTracer loader, IntPtr pDisp, IFire fire)
            : base(loader, pDisp, "Result.", fire, null)
        {
        }

        internal static Result? ConvertToResult(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            return pDisp == IntPtr.Zero ? null : new Result(loader, pDisp, fire);
        }
    }
}
