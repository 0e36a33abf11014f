/*
 * Declares an exception type whose four constructors simply forward to ApplicationException,
 * adding no state of its own.
 */
namespace ValriVia.Common.XL
{
    using System;

    [Serializable]
    public class EAdxExcelAddinException : ApplicationException
    {
        public EAdxExcelAddinException()
        {
        }

        public EAdxExcelAddinException(string message) : base(message)
        {
        }

        public EAdxExcelAddinException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The runtime calls this during deserialization to rebuild the message and inner exception
        /// from info.
        /// </summary>
        protected EAdxExcelAddinException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
