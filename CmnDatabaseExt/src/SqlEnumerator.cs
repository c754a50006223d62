/*
 * Wraps a query result sequence so that an exception thrown while iterating it is rethrown
 * together with the SQL text that produced the rows. SqlEnumerable wraps the inner enumerator in a
 * new SqlEnumerator on each GetEnumerator call, and that enumerator forwards every member to the
 * inner one.
 */
namespace CmnDatabaseExt
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// This type implements an enumerable SQL sequence.
    /// </summary>
    /// <typeparam name="T">The row data type.</typeparam>
    public class SqlEnumerable<T> : IEnumerable<T>
    {
        private string m_Sql;
        private IEnumerable<T> m_Enumerable;

        public SqlEnumerable(String sql, IEnumerable<T> enumerable)
        {
            m_Sql = sql;
            m_Enumerable = enumerable;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Each call starts a new inner enumeration, so enumerating twice runs through the
            // wrapped sequence twice.
            return new SqlEnumerator<T>(m_Sql, m_Enumerable.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }


    /// <summary>
    /// This type implements an enumerator for an SQL sequence.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public class SqlEnumerator<T> : IEnumerator<T>
    {
        private string m_Sql;
        private IEnumerator<T> m_Enumerator;
        public SqlEnumerator(String sql, IEnumerator<T> enumerator)
        {
            m_Sql = sql;
            m_Enumerator = enumerator;
        }

        public T Current
        {
            get 
            {
                // The caught exception becomes the InnerException of a plain Exception whose
                // message holds the SQL text. A caller that catches a specific exception type has
                // to look in InnerException to find it.
                try
                {
                    return m_Enumerator.Current;
                }
                catch (Exception x)
                {
                    throw new Exception(string.Format("Error enumerating SQL:\n{0}", m_Sql), x);
                }
            }
        }

        public void Dispose()
        {
            // Dispose is forwarded without a wrapper, so an exception it throws carries no SQL
            // text.
            m_Enumerator.Dispose();
        }

        object IEnumerator.Current
        {
            get { return this.Current; }
        }

        public bool MoveNext()
        {
            try
            {
                return m_Enumerator.MoveNext();
            }
            catch (Exception x)
            {
                throw new Exception(string.Format("Error enumerating SQL:\n{0}", m_Sql), x);
            }
        }

        public void Reset()
        {
            try
            {
                m_Enumerator.Reset();
            }
            catch (Exception x)
            {
                throw new Exception(string.Format("Error enumerating SQL:\n{0}", m_Sql), x);
            }

        }
    }

}
