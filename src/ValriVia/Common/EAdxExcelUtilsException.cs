/*
 * Thrown by the Excel helpers; ErrorCode tells the caller what failed (an ExceptionKind value or a
 * ValriVia.XL.ErrorCode value).
 */
using System;

namespace ValriVia.Common
{
    [Serializable]
    public class EAdxExcelUtilsException : ValriVia.XL.EAdxExcelAddinException
    {
        public enum ExceptionKind
        {
            ek_InvalidRange = 1,
            ek_SetValueFailed = 2,
            ek_InvalidLocalRangeAddress = 3,
            ek_LackFreeSpaceForResize = 4,
            ek_RangeOffsetFailed = 5
        }

        public EAdxExcelUtilsException(string message, int errorCode) : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
