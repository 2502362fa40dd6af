/*
 * Checks that a delegate which throws still completes its AsyncInvokeResult: the wait handle is
 * signaled, and Result holds an exception wrapping the one thrown.
 */
using FendaLin.Basic.Internal;
using Xunit;

namespace FendaLin.Basic.Tests
{
    public class AsyncInvokeResultTests
    {
        [Fact]
        public void ExecuteInvoke_ThatThrows_IsCompletedWithTheException()
        {
            var call = new AsyncInvokeResult(new Func<int>(() => throw new InvalidOperationException("Nope.")), null);

            call.ExecuteInvoke();

            Assert.True(call.AsyncWaitHandle.WaitOne(0));
            Assert.True(call.IsCompleted);
            Assert.IsType<InvalidOperationException>(((Exception)call.Result).InnerException);
        }
    }
}
