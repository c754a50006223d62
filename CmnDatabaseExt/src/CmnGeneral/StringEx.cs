namespace CmnGeneral
{
    using System;
    using System.Reflection;
    using System.Text.RegularExpressions;

    /// <summary>
    /// This class implements string helpers.
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// Replaces each {Name} in the format with the value of the property Name of the arguments.
        /// </summary>
        /// <param name="format">The format text.</param>
        /// <param name="args">The arguments, usually an anonymous object.</param>
        /// <returns>The formatted text.</returns>
        public static string Format(string format, object args)
        {
            // Only word characters between braces form a name. Names are matched case-sensitively
            // against public properties of the argument object.
            return Regex.Replace(format, @"\{(\w+)\}", m =>
            {
                PropertyInfo prop = args.GetType().GetProperty(m.Groups[1].Value);
                // An unknown name throws instead of leaving the placeholder, so a typo in a
                // template fails at once.
                if (prop == null)
                    throw DebugHelp.NEW_EXCEPTION("The argument {0} is not defined!", m.Groups[1].Value);
                // A null property value becomes an empty string.
                return Convert.ToString(prop.GetValue(args, null));
            });
        }
    }
}
