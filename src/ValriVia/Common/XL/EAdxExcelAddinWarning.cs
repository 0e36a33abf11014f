/*
 * The local library's exception family as the older forms name it; the add-in's ValriVia.XL
 * exceptions of the same names derive from these, and the library's EAdxExcelUtilsException from
 * the add-in's, so a catch under either name takes both.
 */
namespace ValriVia.Common.XL
{
    using System;

    [Serializable]
    public class EAdxExcelAddinWarning : ValriVia.XL.EAdxExcelAddinException
    {
        public EAdxExcelAddinWarning(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class EAdxExcelAddinAbortException : ValriVia.XL.EAdxExcelAddinException
    {
        public EAdxExcelAddinAbortException()
        {
        }
    }

    [Serializable]
    public class EAdxExcelAddinError : ValriVia.XL.EAdxExcelAddinException
    {
        public EAdxExcelAddinError(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class EAdxExcelUtilsException : ValriVia.Common.EAdxExcelUtilsException
    {
        public EAdxExcelUtilsException(string message, int errorCode) : base(message, errorCode)
        {
        }
    }
}
