using System;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Utils
{
    public static class RetryHelper
    {
        private static readonly ILogger Logger = Logging.Logger.Create(typeof(RetryHelper).FullName);

        /// <summary>
        /// Runs the function and, each time it throws, runs it again, up to retryCount more times;
        /// the last exception is thrown on. Each failure is logged with the caller's type.
        /// </summary>
        public static T RetryOnException<T>(int retryCount, Func<T> function, object caller)
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return function();
                }
                catch (Exception e) when (attempt < retryCount)
                {
                    Logger.Warning(e, $"{caller?.GetType().Name}: attempt {attempt + 1} failed, retrying.");
                }
            }
        }
    }
}
