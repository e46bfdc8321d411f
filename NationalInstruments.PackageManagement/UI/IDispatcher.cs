using System;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Wrapper around the Work/UI Dispatcher to facilitate testing.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Invokes the specified action synchronously.
        /// </summary>
        /// <param name="callback">The callback to process on the dispatcher.</param>
        void Invoke(Action callback);


        /// <summary>
        /// Invokes the specified async method synchronously.
        /// </summary>
        /// <param name="callback">The callback to process on the dispatcher.</param>
        /// <returns></returns>
        Task Invoke(Func<Task> callback);

        /// <summary>
        /// Executes the specified delegate asynchronously on the thread the Dispatcher is associated
        /// with.
        /// </summary>
        /// <param name="method">A delegate to invoke through the dispatcher.</param>
        void BeginInvoke(Delegate method);

        /// <summary>
        /// Executes the specified delegate with the specified arguments
        /// asynchronously on the thread the Dispatcher is associated with.
        /// </summary>
        /// <param name="method">A delegate to invoke through the dispatcher.</param>
        /// <param name="arg">The argument of method.</param>
        void BeginInvoke(Delegate method, object arg);

        /// <summary>
        /// Executes the specified delegate with the specified arguments
        /// asynchronously on the thread the Dispatcher is associated with.
        /// </summary>
        /// <param name="method">A delegate to invoke through the dispatcher.</param>
        /// <param name="args">The arguments of method.</param>
        void BeginInvoke(Delegate method, params object[] args);

        /// <summary>
        /// Executes the specified delegate asynchronously on the thread the Dispatcher is associated
        /// with.
        /// </summary>
        /// <param name="action">The delegate to invoke through the dispatcher.</param>
        /// <returns></returns>
        Task InvokeAsync(Action action);
    }
}
