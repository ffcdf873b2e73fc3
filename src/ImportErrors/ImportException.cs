/*
 * Exception that importers throw when a file cannot be read, with the underlying error kept as the
 * inner exception. The protected constructor lets it be rebuilt during serialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ImportErrors
{
    [Serializable]
    internal class ImportException : Exception
    {
        public ImportException()
        {
        }

        public ImportException(string message)
            : base(message)
        {
        }

        public ImportException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ImportException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
