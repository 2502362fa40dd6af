/*
 * Wraps an engine object that runs one module sub or function. It is built only through
 * ConvertToHandler, from a non-zero pointer. Call and Evaluate pass their names and arguments to
 * MethPA. InvokeMember answers those two names itself, through the engine interfaces that match
 * the argument count, and sends any other name to the base class. Because every argument is passed
 * by reference, values the script assigns land back in the caller's array.
 */
using System;
using FendaLin.Basic.Internal;

namespace FendaLin.Basic
{
    /// <summary>
    /// Invokes a module sub or function.
    /// </summary>
    public class Handler : ComObject
    {
        private Handler(BasicTracer loader, IntPtr pDisp, IFire fire)
            : base(loader, pDisp, "Handler.", fire, null)
        {
        }

        internal static Handler? ConvertToHandler(BasicTracer loader, IntPtr pDisp, IFire fire)
        {
            // A zero pointer gives null, so callers must check for it.
            return pDisp == IntPtr.Zero ? null : new Handler(loader, pDisp, fire);
        }

        /// <summary>
        /// Calls the sub. Arguments are passed by reference, so values it assigns come back in args.
        /// </summary>
        public void Call(params object[] args)
        {
            MethPA("Call", args);
        }

        /// <summary>
        /// Evaluates the function. Arguments are passed by reference, so values it assigns come back
        /// in args.
        /// </summary>
        public object? Evaluate(params object[] args)
        {
            return MethPA("Evaluate", args);
        }

        /// <summary>
        /// Call and Evaluate go through the engine's caller and evaluator interfaces, chosen by the
        /// number of arguments; beyond nine the arguments go as one array.
        /// </summary>
        internal override object? InvokeMember(string name, object[]? args)
        {
            // Null args become a fresh empty array and take the no-argument path; when args is
            // given, a is that same array, so each ref write reaches the caller.
            object[] a = args ?? new object[0];
            object o = Object;
            if (name == "Call")
            {
                // The count picks the interface: 0 to 3 arguments use ICaller0 to ICaller3, 4 to 9
                // use IDispatchCall4 to IDispatchCall9.
                switch (a.Length)
                {
                    case 0: ((ICaller0)o).Call(); break;
                    case 1: ((ICaller1)o).Call(ref a[0]); break;
                    case 2: ((ICaller2)o).Call(ref a[0], ref a[1]); break;
                    case 3: ((ICaller3)o).Call(ref a[0], ref a[1], ref a[2]); break;
                    case 4: ((IDispatchCall4)o).Call(ref a[0], ref a[1], ref a[2], ref a[3]); break;
                    case 5: ((IDispatchCall5)o).Call(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4]); break;
                    case 6: ((IDispatchCall6)o).Call(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5]); break;
                    case 7: ((IDispatchCall7)o).Call(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6]); break;
                    case 8: ((IDispatchCall8)o).Call(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7]); break;
                    case 9: ((IDispatchCall9)o).Call(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8]); break;
                    default:
                        // pa starts as the caller's array, but CallPA may hand back another array
                        // by ref. Array.Copy copies up to the shorter length: 12 sent and 10
                        // returned copies 10 back.
                        object[] pa = a;
                        ((IParamArrayInvoker)o).CallPA(ref pa);
                        Array.Copy(pa, a, Math.Min(pa.Length, a.Length));
                        break;
                }
                // Call always returns null, whatever the sub did.
                return null;
            }
            if (name == "Evaluate")
            {
                switch (a.Length)
                {
                    // Zero arguments use IDispatchEvaluator; 1 to 9 use IEvaluator1 to
                    // IEvaluator9.
                    case 0: return ((IDispatchEvaluator)o).Evaluate();
                    case 1: return ((IEvaluator1)o).Evaluate(ref a[0]);
                    case 2: return ((IEvaluator2)o).Evaluate(ref a[0], ref a[1]);
                    case 3: return ((IEvaluator3)o).Evaluate(ref a[0], ref a[1], ref a[2]);
                    case 4: return ((IEvaluator4)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3]);
                    case 5: return ((IEvaluator5)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4]);
                    case 6: return ((IEvaluator6)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5]);
                    case 7: return ((IEvaluator7)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6]);
                    case 8: return ((IEvaluator8)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7]);
                    case 9: return ((IEvaluator9)o).Evaluate(ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8]);
                    default:
                        object[] pa = a;
                        // Same copy-back as CallPA, done before the function's value is returned.
                        object ret = ((IParamArrayInvoker)o).EvaluatePA(ref pa);
                        Array.Copy(pa, a, Math.Min(pa.Length, a.Length));
                        return ret;
                }
            }
            // Any other member name goes to the base class with the original args, which may be
            // null.
            return base.InvokeMember(name, args);
        }
    }
}
