/*
 * Keeps the add-in's user options in one shared instance, created on first access and read from
 * and written to registry values under AddinManager.OptionsKey. The constructor assigns the
 * Defaults values, then Load overwrites them from the registry, passing a fallback for each key.
 * The public ProcessAction, CopyOption and Color properties route to one of two protected slots
 * chosen by FindDuplicatesMode. That mode in turn depends on SearchSingleRange and the selected
 * find type, so those must be set first. Save writes the wizard settings, and
 * Save_QuickRemove_Options writes the quick-remove settings.
 */
using System;
using ValriVia.XL;
using ValriVia.Common;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using ValriVia.AdxControls;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    class AppOptions
    {
        //**************************************************
        //** Singleton implementation

        private static AppOptions _instance = null;

        /// <summary>
        /// The first read constructs the object, which also runs Load, so that first access reads
        /// the registry. Later reads return the same object.
        /// </summary>
        public static AppOptions Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppOptions();
                }
                return _instance;
            }
        }
        //**************************************************

        ~AppOptions()
        {
            // Writes the shared instance's settings to the registry when an AppOptions object is
            // finalized.
            if (AppOptions.Instance != null)
            {
                AppOptions.Instance.Save();
            }
        }

        /// <summary>
        /// This and UniquesProcessAction are stored separately for each find mode. Callers reach
        /// them through ProcessAction, while Load and Save read and write both directly.
        /// </summary>
        protected ProcessAction DuplicatesProcessAction { get; set; }

        protected ProcessAction UniquesProcessAction { get; set; }

        protected CopyOption DuplicatesCopyOption { get; set; }

        protected CopyOption UniquesCopyOption { get; set; }

        protected Color DuplicatesColor { get; set; }

        protected Color UniquesColor { get; set; }

        protected Color QuickDuplicatesColor { get; set; }

        /// <summary>
        /// Backing field for QuickRemove_ProcessAction, which does not depend on the find mode.
        /// </summary>
        private ProcessAction _QuickRemove_ProcessAction;

        internal class TemporaryOptions
        {
            /// <summary>
            /// Static, so it lives for the whole process, and it is neither loaded nor saved with
            /// the other options.
            /// </summary>
            public static Range SecondRangeSave { get; set; }
        }

        /// <summary>
        /// These values are assigned by the constructor and also passed as registry fallbacks by
        /// Load. The colors are static readonly because Color is a struct and cannot be const.
        /// </summary>
        static class Defaults
        {
            public const ProcessAction UniquesProcessAction = ProcessAction.daSelect;
            public const ProcessAction DuplicatesProcessAction = ProcessAction.daSelect;
            public const CopyOption DuplicatesCopyOption = CopyOption.coNewWorksheet;
            public const CopyOption UniquesCopyOption = CopyOption.coNewWorksheet;
            public static readonly Color QuickDuplicatesColor = Color.Red;
            public static readonly Color DuplicatesColor = Color.Red;
            public static readonly Color UniquesColor = Color.SkyBlue;
            public const bool AlwaysAskAboutBackup = true;
            public const bool BackupChecked = true;
            public const bool SearchSingleRange = false;
            public const bool QuickForm = false;
            public const bool IgnoreEmptyValues = false;
            /// <summary>
            /// FindDataTypeSSR is used when SearchSingleRange is true, and FindDataTypeCTR
            /// otherwise.
            /// </summary>
            public const FindDataTypeSSR FindDataTypeSSR = FindDataTypeSSR.fdsDuplicates;
            public const FindDataTypeCTR FindDataTypeCTR = FindDataTypeCTR.fdCTRDuplicates;
            public const bool CopyHeader = true;
            /// <summary>
            /// The quick-remove path defaults to deleting duplicates, while both wizard modes
            /// default to selecting them.
            /// </summary>
            public const ProcessAction QuickRemove_DuplicatesProcessAction = ProcessAction.daDelete;
        }

        /// <summary>
        /// Fixed at true by its initializer; Load and Save never touch it.
        /// </summary>
        public readonly bool IgnoreExtraSpaces = true;

        /// <summary>
        /// Load overwrites every value assigned here. BackupAction, QuickRemove_BackupChecked,
        /// QuickRemove_BackupAction and CheckOnlyRelease get their values only from Load.
        /// </summary>
        public AppOptions()
        {
            AlwaysAskAboutBackup = Defaults.AlwaysAskAboutBackup;
            BackupChecked = Defaults.BackupChecked;
            SearchSingleRange = Defaults.SearchSingleRange;
            QuickForm = Defaults.QuickForm;
            IgnoreEmptyValues = Defaults.IgnoreEmptyValues;
            FindDataTypeSSR = Defaults.FindDataTypeSSR;
            FindDataTypeCTR = Defaults.FindDataTypeCTR;
            CopyHeader = Defaults.CopyHeader;
            UniquesProcessAction = Defaults.UniquesProcessAction;
            DuplicatesProcessAction = Defaults.DuplicatesProcessAction;
            DuplicatesCopyOption = Defaults.DuplicatesCopyOption;
            UniquesCopyOption = Defaults.UniquesCopyOption;
            QuickDuplicatesColor = Defaults.QuickDuplicatesColor;
            DuplicatesColor = Defaults.DuplicatesColor;
            UniquesColor = Defaults.UniquesColor;
            QuickRemove_ProcessAction = Defaults.QuickRemove_DuplicatesProcessAction;
            CheckForUpdatesAtStartup = true;
            UpdateWhenOkClicked = false;

            Load();
        }

        public void Load()
        {
            AlwaysAskAboutBackup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", Defaults.AlwaysAskAboutBackup);
            BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", Defaults.BackupChecked);
            // The stored integer is cast straight to the enum. A C# enum cast accepts any int, so
            // a stored number with no matching member still becomes a value of that type.
            BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
            // The quick-remove backup flag shares the wizard's default but uses its own key, so
            // the two can differ.
            QuickRemove_BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "QuickRemove_BackupChecked", Defaults.BackupChecked);
            QuickRemove_BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "QuickRemove_BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
            SearchSingleRange = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SearchSingleRange", Defaults.SearchSingleRange);
            QuickForm = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "QuickForm", Defaults.QuickForm);
            IgnoreEmptyValues = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", Defaults.IgnoreEmptyValues);
            CopyHeader = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CopyHeader", Defaults.CopyHeader);
            FindDataTypeSSR = (FindDataTypeSSR)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "FindDataTypeSSR", (int)Defaults.FindDataTypeSSR);
            FindDataTypeCTR = (FindDataTypeCTR)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "FindDataTypeCTR", (int)Defaults.FindDataTypeCTR);
            UniquesProcessAction = (ProcessAction)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                                                                                "UniquesProcessAction",
                                                                                (int)Defaults.UniquesProcessAction);
            DuplicatesProcessAction = (ProcessAction)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                                                                                "DuplicatesProcessAction",
                                                                                (int)Defaults.DuplicatesProcessAction);
            DuplicatesCopyOption = (CopyOption)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                                                                                "DuplicatesCopyOption",
                                                                                (int)Defaults.DuplicatesCopyOption);
            UniquesCopyOption = (CopyOption)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey,
                                                                                "UniquesCopyOption",
                                                                                (int)Defaults.UniquesCopyOption);
            // Colors are stored as ARGB integers. For example, Color.Red gives 0xFFFF0000, stored
            // as the int -65536, and FromArgb turns it back into opaque red.
            QuickDuplicatesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "QuickDuplicatesColor", Defaults.QuickDuplicatesColor.ToArgb()));
            DuplicatesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "DuplicatesColor", Defaults.DuplicatesColor.ToArgb()));
            UniquesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "UniquesColor", Defaults.UniquesColor.ToArgb()));
            QuickRemove_ProcessAction = (ProcessAction)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "QuickRemove_DuplicatesProcessAction", (int)Defaults.QuickRemove_DuplicatesProcessAction);
            // These three use a literal true as the fallback rather than a Defaults member. For
            // UpdateWhenOkClicked this differs from the false assigned in the constructor.
            CheckForUpdatesAtStartup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
            UpdateWhenOkClicked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", true);
            CheckOnlyRelease = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);
        }

        /// <summary>
        /// Writes the wizard options only. QuickDuplicatesColor, QuickRemove_ProcessAction and the
        /// two QuickRemove backup values are written only by Save_QuickRemove_Options.
        /// </summary>
        public void Save()
        {
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup", AlwaysAskAboutBackup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)BackupAction);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SearchSingleRange", SearchSingleRange);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "QuickForm", QuickForm);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", IgnoreEmptyValues);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CopyHeader", CopyHeader);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "FindDataTypeSSR", (int)FindDataTypeSSR);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "FindDataTypeCTR", (int)FindDataTypeCTR);
            // Writing the protected slots directly saves both the duplicates and uniques settings,
            // whatever FindDuplicatesMode currently is.
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                                            "UniquesProcessAction",
                                            (int)UniquesProcessAction);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                                            "DuplicatesProcessAction",
                                            (int)DuplicatesProcessAction);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                                            "DuplicatesCopyOption",
                                            (int)DuplicatesCopyOption);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey,
                                            "UniquesCopyOption",
                                            (int)UniquesCopyOption);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "DuplicatesColor", DuplicatesColor.ToArgb());
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "UniquesColor", UniquesColor.ToArgb());
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", CheckForUpdatesAtStartup);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", UpdateWhenOkClicked);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", CheckOnlyRelease);
        }

        public void Save_QuickRemove_Options()
        {

            // IgnoreEmptyValues is written by both save methods, so the wizard and the
            // quick-remove form share one stored value.
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyValues", IgnoreEmptyValues);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "QuickDuplicatesColor", QuickDuplicatesColor.ToArgb());
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "QuickRemove_DuplicatesProcessAction", (int)QuickRemove_ProcessAction);
            adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "QuickRemove_BackupChecked", QuickRemove_BackupChecked);
            adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "QuickRemove_BackupAction", (int)QuickRemove_BackupAction);
        }

        public bool AlwaysAskAboutBackup { get; set; }

        public bool BackupChecked { get; set; }

        /// <summary>
        /// Another name for BackupChecked; both read and write the same value and the same registry
        /// key.
        /// </summary>
        public bool WorkseetBackupCopy
        {
            get { return BackupChecked; }
            set { BackupChecked = value; }
        }

        public AutoBackupActions BackupAction { get; set; }

        public bool QuickRemove_BackupChecked { get; set; }

        public AutoBackupActions QuickRemove_BackupAction { get; set; }

        public bool SearchSingleRange { get; set; }

        public bool QuickForm { get; set; }

        public FindDataTypeSSR FindDataTypeSSR { get; set; }

        public FindDataTypeCTR FindDataTypeCTR { get; set; }

        /// <summary>
        /// Looks up the name in the Consts table that matches the current search kind, keyed by
        /// that kind's selected find type.
        /// </summary>
        public string FindDataTypeName
        {
            get
            {
                if (SearchSingleRange)
                {
                    return Consts.DataTypeNameSSR[FindDataTypeSSR];
                }
                return Consts.DataTypeNameCTR[FindDataTypeCTR];
            } // Название типа данных
        }

        /// <summary>
        /// For example, SearchSingleRange true with fdsDuplicatesAnd1stOne gives true.
        /// SearchSingleRange false with any FindDataTypeCTR other than fdCTRDuplicates gives false,
        /// and FindDataTypeSSR is then ignored.
        /// </summary>
        public bool FindDuplicatesMode
        {
            get
            {
                if (SearchSingleRange)
                {
                    return (FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates ||
                             FindDataTypeSSR == FindDataTypeSSR.fdsDuplicatesAnd1stOne);

                }
                return FindDataTypeCTR == FindDataTypeCTR.fdCTRDuplicates;
            }
        }

        /// <summary>
        /// Both the getter and setter pick the slot at the moment of the call. With
        /// SearchSingleRange false and FindDataTypeCTR set to fdCTRDuplicates, a set writes
        /// DuplicatesProcessAction. Changing the find type afterwards makes the getter return the
        /// other slot.
        /// </summary>
        public ProcessAction ProcessAction
        {
            get
            {
                if (FindDuplicatesMode)
                    return DuplicatesProcessAction;
                else
                    return UniquesProcessAction;
            }
            set
            {
                if (FindDuplicatesMode)
                    DuplicatesProcessAction = value;
                else
                    UniquesProcessAction = value;
            }
        }

        /// <summary>
        /// A plain wrapper over the backing field, kept apart from the mode-dependent
        /// ProcessAction.
        /// </summary>
        public ProcessAction QuickRemove_ProcessAction
        {
            get
            {
                return _QuickRemove_ProcessAction;
            }
            set
            {
                _QuickRemove_ProcessAction = value;
            }
        }

        /// <summary>
        /// Follows the same mode routing as ProcessAction, choosing between DuplicatesCopyOption
        /// and UniquesCopyOption.
        /// </summary>
        public CopyOption CopyOption
        {
            get
            {

                if (FindDuplicatesMode)
                    return DuplicatesCopyOption;
                else
                    return UniquesCopyOption;
            }
            set
            {
                if (FindDuplicatesMode)
                    DuplicatesCopyOption = value;
                else
                    UniquesCopyOption = value;
            }
        }

        /// <summary>
        /// Does not depend on the find mode, and is persisted only by Save_QuickRemove_Options.
        /// </summary>
        public Color QuickColor
        {
            get
            {
                return QuickDuplicatesColor;
            }
            set
            {
                QuickDuplicatesColor = value;
            }
        }

        /// <summary>
        /// Mode-dependent like ProcessAction: duplicates default to red and uniques to sky blue.
        /// </summary>
        public Color Color
        {
            get
            {
                if (FindDuplicatesMode)
                    return DuplicatesColor;
                else
                    return UniquesColor;
            }
            set
            {
                if (FindDuplicatesMode)
                    DuplicatesColor = value;
                else
                    UniquesColor = value;
            }
        }

        public bool CopyHeader { get; set; }
        public bool IgnoreEmptyValues { get; set; }

        /// <summary>
        /// Loaded and saved by Load and Save along with UpdateWhenOkClicked and CheckOnlyRelease,
        /// each under its own key.
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }

        public bool UpdateWhenOkClicked { get; set; }
        public bool CheckOnlyRelease { get; set; }
    }
}
