namespace CmnDatabaseExt
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Reflection;
    using Archiveable = CmnGeneral.Archiveable;

    /// <summary>
    /// This class is the base of the SQL processors.
    /// </summary>
    public abstract class ProcBase
    {
        /// <summary>
        /// Gets the SQL Server type of a value type.
        /// </summary>
        /// <param name="baseType">The value type without Nullable.</param>
        /// <param name="type">The value type.</param>
        /// <param name="info">The member holding the value; a [MaxLength] on it sets the length of a string or binary column.</param>
        /// <returns>The SQL Server type name.</returns>
        public static string GetSqlTypeInfo(out Type baseType, Type type, MemberInfo info)
        {
            // The return value is ignored; only the unwrapped type matters here, so int? maps like
            // int.
            Archiveable.IsNullableType(type, out baseType);
            MaxLengthAttribute maxLength = info == null ? null : info.GetCustomAttribute<MaxLengthAttribute>();
            // A missing [MaxLength] or a length of zero or less gives "max". For example,
            // [MaxLength(50)] on a string yields nvarchar(50).
            string length = maxLength == null || maxLength.Length <= 0 ? "max" : maxLength.Length.ToString();
            // Types are compared exactly, so enums and other unlisted types throw. The length
            // applies only to string and byte[]; the large-object types are always max.
            if (baseType == typeof(string)) return "nvarchar(" + length + ")";
            else if (baseType == typeof(int)) return "int";
            else if (baseType == typeof(long)) return "bigint";
            else if (baseType == typeof(short)) return "smallint";
            else if (baseType == typeof(byte[])) return "varbinary(" + length + ")";
            else if (baseType == typeof(byte)) return "tinyint";
            else if (baseType == typeof(DateTime)) return "datetime2";
            else if (baseType == typeof(double)) return "float";
            else if (baseType == typeof(float)) return "real";
            else if (baseType == typeof(DbExtensions.DbLargeString)) return "nvarchar(max)";
            else if (baseType == typeof(DbExtensions.DbLargeBinary)) return "varbinary(max)";
            else if (baseType == typeof(bool)) return "bit";
            else if (baseType == typeof(Guid)) return "uniqueidentifier";
            else if (baseType == typeof(decimal)) return "decimal(18, 2)";
            else if (baseType == typeof(object)) return "sql_variant";
            else throw CmnGeneral.DebugHelp.NEW_EXCEPTION("Unsupported data type {0}!", type);
        }
    }
}
