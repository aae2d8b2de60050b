// Stand-in for the Windows Runtime foundation types that the BLE API uses (Windows.Foundation) and for
// the await support that the .NET Windows projection gives them (System.WindowsRuntimeSystemExtensions).
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
    }

    // The operation is a running task.
    internal class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        internal readonly Task<TResult> Task;

        internal AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source)
        {
            return ((global::Windows.Foundation.AsyncOperation<TResult>)source).Task.GetAwaiter();
        }
    }
}
