namespace CmnGeneral
{
    using System;

    /// <summary>
    /// This class implements debugging helpers.
    /// </summary>
    public static class DebugHelp
    {
        /// <summary>
        /// Creates a new exception with a formatted message.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="args">The message arguments.</param>
        /// <returns>The exception to throw.</returns>
        public static Exception NEW_EXCEPTION(string format, params object[] args)
        {
            // The format follows string.Format rules, so a literal brace in a message must be
            // doubled or formatting itself throws.
            return new Exception(string.Format(format, args));
        }
    }
}
