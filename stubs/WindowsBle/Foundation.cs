// Stand-in for the Windows Runtime foundation types that the BLE API uses (Windows.Foundation) and for
// the await support that the .NET Windows projection gives them (System.WindowsRuntimeSystemExtensions).
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        TResult GetResults();
    }

    // The operation is a running task.
    internal class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        internal readonly Task<TResult> Task;

        internal AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }

        public TResult GetResults()
        {
            return Task.GetAwaiter().GetResult();
        }
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source)
        {
            return ((global::Windows.Foundation.AsyncOperation<TResult>)source).Task;
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source)
        {
            return source.AsTask().GetAwaiter();
        }
    }
}
