/*
 * The add-in's exception family. A warning is shown to the user and stops the operation, an abort
 * stops it silently (the user cancelled or has been told already), an error is a fault of the
 * add-in itself and is passed on. Each derives from its namesake in ValriVia.Common.XL, the local
 * library's family, so that a catch under either name takes it.
 */
namespace ValriVia.XL
{
    using System;

    [Serializable]
    public class EAdxExcelAddinException : ValriVia.Common.XL.EAdxExcelAddinException
    {
        public EAdxExcelAddinException()
        {
        }

        public EAdxExcelAddinException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class EAdxExcelAddinWarning : ValriVia.Common.XL.EAdxExcelAddinWarning
    {
        public EAdxExcelAddinWarning(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class EAdxExcelAddinAbortException : ValriVia.Common.XL.EAdxExcelAddinAbortException
    {
        public EAdxExcelAddinAbortException()
        {
        }
    }

    [Serializable]
    public class EAdxExcelAddinError : ValriVia.Common.XL.EAdxExcelAddinError
    {
        public EAdxExcelAddinError(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Codes carried by ValriVia.Common.EAdxExcelUtilsException.ErrorCode besides its ExceptionKind values.
    /// </summary>
    public enum ErrorCode
    {
        ECUT_NOT_UNION_SOURCE_AREA = 101
    }
}
