// Stand-in for the maker's core library ZALTEVAN.Core: running a task synchronously, and a logger
// that logs nothing.
using System.Threading.Tasks;

namespace ZALTEVAN.Core
{
    public static class Tasks
    {
        /// <summary>
        /// The task's result, waited for without the ASP.NET synchronization context.
        /// </summary>
        public static T NoSCResult<T>(Task<T> task)
        {
            return task.ConfigureAwait(false).GetAwaiter().GetResult();
        }
    }
}

namespace ZALTEVAN.Core.Logging
{
    /// <summary>
    /// A logger that discards everything.
    /// </summary>
    public class DummyLoggerAdapter
    {
    }
}
