/*
 * Exception that carries only a message and an optional inner exception; it adds no fields of its
 * own.
 */
using System;
using System.Runtime.Serialization;

namespace DBHelper.DBFLib
{
    public class DbfDataTruncateException : System.Exception
    {
        public DbfDataTruncateException( string smessage )
            : base( smessage )
        {
        }

        public DbfDataTruncateException(string smessage, Exception innerException)
            : base(smessage, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data by passing it straight to the base class.
        /// </summary>
        public DbfDataTruncateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
