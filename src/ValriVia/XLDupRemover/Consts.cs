/*
 * Holds the duplicate remover's fixed texts and limits. These are English composite format strings
 * for the final page, and tables that map the ProcessAction, CopyOption, FindDataTypeSSR and
 * FindDataTypeCTR enums to messages texts. It also holds key-column limits for two file formats
 * and product details. The static readonly tables copy their messages values once, when the class
 * is first initialized, while the properties at the end read their strings again on every access.
 * ACTION_FINALPAGE_MESSAGES and COPYOPTIONS_LABELS link the English format strings together; the
 * second one supplies the {2} destination text.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ValriVia.Common;
using ValriVia.XL;
using ValriVia.XLDupRemover.Localization;

namespace ValriVia.XLDupRemover
{
    [ComVisible(false)]
    internal class Consts
    {
        // constants
        // trial settings
        internal const int TRIAL_MIN_DAYS_LEFT = 1;        

        // final page
        internal const string msgFinalPageAction_Select =
            "Select {0} values from [{1}]";

        /// <summary>
        /// Composite format with two slots. Filled with "duplicate" and "A1:C20", it reads "Color
        /// duplicate values from [A1:C20]".
        /// </summary>
        internal const string msgFinalPageAction_Color =
            "Color {0} values from [{1}]";

        /// <summary>
        /// Copy and Move take a third argument, {2}, for the destination. Filled with "duplicate",
        /// "A1:C20" and the coNewWorkbook label, it reads "Copy duplicate values from [A1:C20] to
        /// new workbook".
        /// </summary>
        internal const string msgFinalPageAction_Copy =
            "Copy {0} values from [{1}] to {2}";

        /// <summary>
        /// Same two-slot shape as Select and Color.
        /// </summary>
        internal const string msgFinalPageAction_Delete =
            "Delete {0} values from [{1}]";

        /// <summary>
        /// Same three slots as the Copy text, so it takes its destination from COPYOPTIONS_LABELS
        /// as well.
        /// </summary>
        internal const string msgFinalPageAction_Move =
            "Move {0} values from [{1}] to {2}";

        /// <summary>
        /// Has no placeholders. Formatting it with the same arguments as the other texts leaves it
        /// unchanged, because composite formatting ignores unused arguments.
        /// </summary>
        internal const string msgFinalPageAction_Status =
            "Adding a status column";

        /// <summary>
        /// Maps each of the six actions to its in-progress status-bar text. The indexer throws
        /// KeyNotFoundException for an action not listed here. A new ProcessAction member therefore
        /// needs an entry here, in ACTION_RESULT_NAMES and in ACTION_FINALPAGE_MESSAGES.
        /// </summary>
        internal static readonly Dictionary<ProcessAction, string> EXCEL_STATUSBAR_PROCESS_ACTION_MESSAGES = 
            new Dictionary<ProcessAction, string>
                {
                    {ProcessAction.daSelect, messages.msgStatusBarActionInProgress_Select},
                    {ProcessAction.daColor, messages.msgStatusBarActionInProgress_Color},
                    {ProcessAction.daCopy, messages.msgStatusBarActionInProgress_Copy},
                    {ProcessAction.daDelete, messages.msgStatusBarActionInProgress_Delete},
                    {ProcessAction.daMove, messages.msgStatusBarActionInProgress_Move},
                    {ProcessAction.daAddStatusColumn, messages.msgStatusBarActionInProgress_Status}
                };

        /// <summary>
        /// Display names for the four FindDataTypeSSR values. StatusColumnMarkersSSR below uses the
        /// same four keys, so both tables must change together.
        /// </summary>
        internal static readonly Dictionary<FindDataTypeSSR, string> DataTypeNameSSR = new Dictionary<FindDataTypeSSR, string>
                                                                                      {
                                                                                          {FindDataTypeSSR.fdsDuplicates,
                                                                                               messages.DataTypeNameSSR_Duplicates},
                                                                                          {FindDataTypeSSR.fdsUniquesAnd1stOne,
                                                                                               messages.DataTypeNameSSR_UniquesAnd1stOne},
                                                                                          {
                                                                                              FindDataTypeSSR
                                                                                                  .fdsDuplicatesAnd1stOne,
                                                                                              messages.DataTypeNameSSR_DuplicatesAnd1stOne
                                                                                              },
                                                                                          {FindDataTypeSSR.fdsUniques, messages.DataTypeNameSSR_Uniques}
                                                                                      };

        /// <summary>
        /// Texts for a completed action, keyed by the same six ProcessAction values as the
        /// status-bar table above.
        /// </summary>
        internal static readonly Dictionary<ProcessAction, string> ACTION_RESULT_NAMES = new Dictionary<ProcessAction, string>
                                                                                         {
                                                                                             {
                                                                                                 ProcessAction.daSelect,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Select
                                                                                                 },
                                                                                             {
                                                                                                 ProcessAction.daColor,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Color
                                                                                                 },
                                                                                             {
                                                                                                 ProcessAction.daCopy,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Copy
                                                                                                 },
                                                                                             {
                                                                                                 ProcessAction.daDelete,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Delete
                                                                                                 },
                                                                                             {
                                                                                                 ProcessAction.daMove,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Move
                                                                                                 },
                                                                                             {
                                                                                                 ProcessAction.daAddStatusColumn,
                                                                                                 messages.
                                                                                                     msgFinalResultCompletedAction_Status
                                                                                                 }
                                                                                         };


        /// <summary>
        /// Only three copy destinations are listed. COPYOPTIONS_LABELS below uses the same three
        /// keys, but it maps coExistingWorksheet to an empty string, while this table has a
        /// messages text for it.
        /// </summary>
        internal static readonly Dictionary<CopyOption, string> COPYOPTIONS_RESULT_NAMES = new Dictionary<CopyOption, string>
                                                                                           {
                                                                                               {
                                                                                                   CopyOption.coNewWorksheet,
                                                                                                   messages.
                                                                                                       msgFinalResultCopyDestination_NewWorksheet
                                                                                                   },
                                                                                               {
                                                                                                   CopyOption.coNewWorkbook,
                                                                                                   messages.
                                                                                                       msgFinalResultCopyDestination_NewWorkbook
                                                                                                   },
                                                                                               {
                                                                                                   CopyOption.coExistingWorksheet,
                                                                                                   messages.
                                                                                                       msgFinalResultCopyDestination_ExistingWorksheet
                                                                                                   }
                                                                                           };

        /// <summary>
        /// Names for the two FindDataTypeCTR values. The CTR tables have two keys where the SSR
        /// tables have four.
        /// </summary>
        internal static readonly Dictionary<FindDataTypeCTR, string> DataTypeNameCTR = new Dictionary<FindDataTypeCTR, string>
                                                                                      {
                                                                                          {FindDataTypeCTR.fdCTRDuplicates,
                                                                                               messages.DataTypeNameCTR_Duplicate},
                                                                                          {FindDataTypeCTR.fdCTRUniques,
                                                                                               messages.DataTypeNameCTR_Unique}
                                                                                      };

        /// <summary>
        /// Uses the same keys as DataTypeNameSSR, but each key maps to a different messages entry,
        /// so a marker and a display name can differ.
        /// </summary>
        internal static readonly Dictionary<FindDataTypeSSR, string> StatusColumnMarkersSSR =
            new Dictionary<FindDataTypeSSR, string>
                {
                    {FindDataTypeSSR.fdsDuplicates, messages.StatusColumnMarkersSSR_Duplicates},
                    {FindDataTypeSSR.fdsUniquesAnd1stOne, messages.StatusColumnMarkersSSR_UniquesAnd1stOne},
                    {FindDataTypeSSR.fdsDuplicatesAnd1stOne, messages.StatusColumnMarkersSSR_DuplicatesAnd1stOne},
                    {FindDataTypeSSR.fdsUniques, messages.StatusColumnMarkersSSR_Uniques}
                };

        /// <summary>
        /// Two-key counterpart of the SSR marker table, for FindDataTypeCTR.
        /// </summary>
        internal static readonly Dictionary<FindDataTypeCTR, string> StatusColumnMarkersCTR =
            new Dictionary<FindDataTypeCTR, string>
                {
                    {FindDataTypeCTR.fdCTRDuplicates, messages.StatusColumnMarkersCTR_Duplicates},
                    {FindDataTypeCTR.fdCTRUniques, messages.StatusColumnMarkersCTR_Uniques}
                };

        /// <summary>
        /// Key-column limits for two file formats. Each ignore-spaces limit is half the plain one
        /// (80 to 40, 400 to 200), and each 2007 limit is five times its 2003 counterpart (80 × 5 =
        /// 400, 40 × 5 = 200).
        /// </summary>
        internal const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        internal const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        internal const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        internal const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;

        /// <summary>
        /// Links each action to its English format string. Unlike the tables above, these texts
        /// come from const fields in this class, not from messages.
        /// </summary>
        internal static readonly Dictionary<ProcessAction, string> ACTION_FINALPAGE_MESSAGES =
            new Dictionary<ProcessAction, string>
                {
                    {ProcessAction.daSelect, msgFinalPageAction_Select},
                    {ProcessAction.daColor, msgFinalPageAction_Color},
                    {ProcessAction.daCopy, msgFinalPageAction_Copy},
                    {ProcessAction.daDelete, msgFinalPageAction_Delete},
                    {ProcessAction.daMove, msgFinalPageAction_Move},
                    {ProcessAction.daAddStatusColumn, msgFinalPageAction_Status}
                };

        /// <summary>
        /// Refers to consts declared just below. Consts are compile-time values, so declaration
        /// order does not matter here; it would matter for static readonly fields, which initialize
        /// in textual order. coExistingWorksheet maps to an empty string, so formatting with it
        /// leaves {2} blank.
        /// </summary>
        internal static readonly Dictionary<CopyOption, string> COPYOPTIONS_LABELS =
            new Dictionary<CopyOption, string>
                {
                    {CopyOption.coNewWorksheet, msgCopyDestination_NewWorksheet},
                    {CopyOption.coNewWorkbook, msgCopyDestination_NewWorkbook},
                    {CopyOption.coExistingWorksheet, ""}
                };

        /// <summary>
        /// Reaches the {2} slot of the Copy and Move texts through COPYOPTIONS_LABELS.
        /// </summary>
        internal const string msgCopyDestination_NewWorksheet = "new worksheet";
        internal const string msgCopyDestination_NewWorkbook = "new workbook";

        internal const string KEYCOLUMN_SEPARATOR = "\t";
        internal const int QUERYTABLE_WARNING_EXCEL2003_AFTER_SP2_HOTFIX_BUILD = 8000;

        internal const int MAX_SHOWED_KEY_COLUMNS_COUNT = 7;

        /// <summary>
        /// Read once, at type initialization, from the name of the assembly that holds this class.
        /// </summary>
        internal static readonly System.Version ProductVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        /// <summary>
        /// Picks a suffix by a bool flag: true gives an empty suffix and false appends " (not
        /// activated)". Both bool values are keys, so a lookup on either never fails.
        /// </summary>
        internal static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> { { true, string.Empty }, { false, " (not activated)" } };
        internal const string ProductUninstallCode = "EDRW3";
        internal const string msgAdxThreadError = "The licence component could not be loaded. Please reinstall the add-in.";
        /// <summary>
        /// A property, not a field, so strings.ProductHelpLink is read on every access rather than
        /// captured once like the tables above.
        /// </summary>
        internal static string ProductHelpFilePath
        {
            get { return strings.ProductHelpLink; }
        }

        /// <summary>
        /// Builds a fresh AdxThreadInfoProperties on each call. Init receives the loader's thread
        /// class, the strings resource manager, null as the third argument, this assembly, the
        /// 16-64 image and the XLDR code.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties()
        {
            AdxThreadInfoProperties props = new AdxThreadInfoProperties();
            props.Init(
                typeof(AdxDRELoader.DREThreadClass),
                strings.ResourceManager,
                null,
                System.Reflection.Assembly.GetExecutingAssembly(),
                AddinImages.duplicate_remover_all_16_64,
                AblebitsAddinBuyNowUrlCode.XLDR);

            return props;
        }

        /// <summary>
        /// Rebuilt on each access from this assembly's version. Version.ToString() with no argument
        /// joins every component the version defines with dots, so the text is not shortened
        /// despite the variable name.
        /// </summary>
        public static string msgNotSupportedVersion
        {
            get
            {
                string sAssemblyVersionShort = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                return adxOfficeUtils.GetNotSupportedVersionMessage(strings.ProductNameShort, sAssemblyVersionShort);
            }
        }
    }
}
