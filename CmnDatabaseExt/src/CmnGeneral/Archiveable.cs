namespace CmnGeneral
{
    using System;

    /// <summary>
    /// This class implements type helpers for archived data.
    /// </summary>
    public static class Archiveable
    {
        /// <summary>
        /// Checks whether the type is a nullable value type.
        /// </summary>
        /// <param name="type">The type to check.</param>
        /// <param name="dataType">The underlying type of a nullable type, else the type itself.</param>
        /// <returns><c>true</c> if the type is a nullable value type.</returns>
        public static bool IsNullableType(Type type, out Type dataType)
        {
            // Nullable.GetUnderlyingType returns null for every type that is not a closed
            // Nullable<T>, reference types such as string included.
            Type underlyingType = Nullable.GetUnderlyingType(type);
            dataType = underlyingType ?? type;
            return underlyingType != null;
        }
    }
}
