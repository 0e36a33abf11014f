/*
 * Until AddinManager.cs can join the build (it needs DrwWizard and the missing KeyColumnsDRTab),
 * this file holds the manager's static members that the rest of the add-in reads, written as
 * AddinManager.cs writes them. Delete this file when AddinManager.cs is built.
 */
using System;
using System.Reflection;
using ValriVia.XL;
using ValriVia.XLDupRemover.Localization;

namespace ValriVia.XLDupRemover
{
    internal class AddinManager
    {
        internal static string CaptionProductNameShort = strings.ProductNameShort;

        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, String.Empty);
            }
        }

        internal static bool IsCollection
        {
            get
            {
                return false;
            }
        }

        internal static bool IsBusinessVersion
        {
            get
            {
                return false;
            }
        }

        internal static bool IsAutoBackupEnabled
        {
            get
            {
                return IsBusinessVersion;
            }
        }

        private static AddIns.Common.Logger logger = null;

        public static AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                    logger = new AddIns.Common.Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true);
                return logger;
            }
        }
    }
}
