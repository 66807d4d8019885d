using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Static facade over IExceptionConverter; Implementation is set at program start.
    /// </summary>
    public static class ExceptionConverter
    {
        public static IExceptionConverter Implementation { get; set; }

        /// <summary>
        /// Null means there is no replacement and the original exception stands.
        /// </summary>
        public static Exception ConvertException(Exception e)
        {
            return Implementation.ConvertException(e);
        }
    }
}
