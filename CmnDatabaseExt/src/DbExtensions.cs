namespace CmnDatabaseExt
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// This class implements the entity and parameter helpers of the database extensions.
    /// </summary>
    public static class DbExtensions
    {
        /// <summary>
        /// This type holds a large text column.
        /// </summary>
        public class DbLargeString
        {
            public string Value { get; set; }
        }

        /// <summary>
        /// This type holds a large binary column.
        /// </summary>
        public class DbLargeBinary
        {
            public byte[] Value { get; set; }
        }

        /// <summary>
        /// This type describes a field of an entity.
        /// </summary>
        public class EntityField
        {
            public string Name { get; set; }
            public Type DataType { get; set; }
            public MemberInfo Info { get; set; }
        }

        /// <summary>
        /// Gets the table name of an entity type.
        /// </summary>
        /// <param name="entityType">The type of the entity.</param>
        /// <returns>The name of its [Table] attribute, else the name of the type.</returns>
        public static string GetTableName(Type entityType)
        {
            TableAttribute table = entityType.GetCustomAttribute<TableAttribute>();
            // Only the attribute's Name is used; a schema given on [Table] is ignored.
            return table != null ? table.Name : entityType.Name;
        }

        /// <summary>
        /// Gets the public read/write properties of an entity, large objects left out.
        /// </summary>
        /// <param name="entityType">The type of the entity.</param>
        public static IEnumerable<EntityField> GetEntityProperties(Type entityType)
        {
            // Together with GetLargeObjectFields this splits the readable and writable public
            // instance properties into two sets that never overlap.
            return GetFields(entityType).Where(f => !IsLargeObject(f.DataType));
        }

        /// <summary>
        /// Gets the public read/write properties of an entity that hold large objects.
        /// </summary>
        /// <param name="entityType">The type of the entity.</param>
        public static IEnumerable<EntityField> GetLargeObjectFields(Type entityType)
        {
            return GetFields(entityType).Where(f => IsLargeObject(f.DataType));
        }

        /// <summary>
        /// Makes an SQL parameter; a null value is sent as DBNull.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        public static SqlParameter MakeSqlParameter(string name, object value)
        {
            // ADO.NET treats a null Value as a value not supplied, so null is sent as DBNull to
            // get SQL NULL.
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        private static IEnumerable<EntityField> GetFields(Type entityType)
        {
            // Read-only, write-only, static and non-public properties are skipped.
            return entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite)
                .Select(p => new EntityField() { Name = p.Name, DataType = p.PropertyType, Info = p });
        }

        private static bool IsLargeObject(Type type)
        {
            // Exact type match only: a subclass of DbLargeString or DbLargeBinary counts as an
            // ordinary field.
            return type == typeof(DbLargeString) || type == typeof(DbLargeBinary);
        }
    }
}
