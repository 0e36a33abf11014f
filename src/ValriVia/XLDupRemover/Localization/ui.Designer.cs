namespace ValriVia.XLDupRemover.Localization {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ui() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ValriVia.XLDupRemover.Localization.ui", typeof(ui).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ActionRadiobuttonsCaption {
            get {
                return ResourceManager.GetString("ActionRadiobuttonsCaption", resourceCulture);
            }
        }
        
        internal static string AutoSelectTableTipLabel {
            get {
                return ResourceManager.GetString("AutoSelectTableTipLabel", resourceCulture);
            }
        }
        
        internal static string AutoSelectTableTipLabelCTT {
            get {
                return ResourceManager.GetString("AutoSelectTableTipLabelCTT", resourceCulture);
            }
        }
        
        internal static string BackButtonText {
            get {
                return ResourceManager.GetString("BackButtonText", resourceCulture);
            }
        }
        
        internal static string btnAutoDetectKeyColumnsCTR {
            get {
                return ResourceManager.GetString("btnAutoDetectKeyColumnsCTR", resourceCulture);
            }
        }
        
        internal static string btnAutoDetectKeyColumnsCTRToolTip {
            get {
                return ResourceManager.GetString("btnAutoDetectKeyColumnsCTRToolTip", resourceCulture);
            }
        }
        
        internal static string btnAutoSelect {
            get {
                return ResourceManager.GetString("btnAutoSelect", resourceCulture);
            }
        }
        
        internal static string btnClearAllCTR {
            get {
                return ResourceManager.GetString("btnClearAllCTR", resourceCulture);
            }
        }
        
        internal static string btnUnselectAll {
            get {
                return ResourceManager.GetString("btnUnselectAll", resourceCulture);
            }
        }
        
        internal static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        internal static string CaptionCopyOptions_Copy {
            get {
                return ResourceManager.GetString("CaptionCopyOptions_Copy", resourceCulture);
            }
        }
        
        internal static string CaptionCopyOptions_Move {
            get {
                return ResourceManager.GetString("CaptionCopyOptions_Move", resourceCulture);
            }
        }
        
        internal static string CaptionRowsCount {
            get {
                return ResourceManager.GetString("CaptionRowsCount", resourceCulture);
            }
        }
        
        internal static string CaptionSelectDataRangeCTR {
            get {
                return ResourceManager.GetString("CaptionSelectDataRangeCTR", resourceCulture);
            }
        }
        
        internal static string CaptionSelectDataRangeSSR {
            get {
                return ResourceManager.GetString("CaptionSelectDataRangeSSR", resourceCulture);
            }
        }
        
        internal static string CaptionSelectedCount {
            get {
                return ResourceManager.GetString("CaptionSelectedCount", resourceCulture);
            }
        }
        
        internal static string CaptionStep {
            get {
                return ResourceManager.GetString("CaptionStep", resourceCulture);
            }
        }
        
        internal static string CaptionStep1 {
            get {
                return ResourceManager.GetString("CaptionStep1", resourceCulture);
            }
        }
        
        internal static string CaptionStep2of5 {
            get {
                return ResourceManager.GetString("CaptionStep2of5", resourceCulture);
            }
        }
        
        internal static string CaptionStep2of6 {
            get {
                return ResourceManager.GetString("CaptionStep2of6", resourceCulture);
            }
        }
        
        internal static string CaptionStep3of5 {
            get {
                return ResourceManager.GetString("CaptionStep3of5", resourceCulture);
            }
        }
        
        internal static string CaptionStep3of6 {
            get {
                return ResourceManager.GetString("CaptionStep3of6", resourceCulture);
            }
        }
        
        internal static string CaptionStep4 {
            get {
                return ResourceManager.GetString("CaptionStep4", resourceCulture);
            }
        }
        
        internal static string CaptionStep5 {
            get {
                return ResourceManager.GetString("CaptionStep5", resourceCulture);
            }
        }
        
        internal static string CaptionWizard1 {
            get {
                return ResourceManager.GetString("CaptionWizard1", resourceCulture);
            }
        }
        
        internal static string CaptionWizard2 {
            get {
                return ResourceManager.GetString("CaptionWizard2", resourceCulture);
            }
        }
        
        internal static string CaptionWizard3 {
            get {
                return ResourceManager.GetString("CaptionWizard3", resourceCulture);
            }
        }
        
        internal static string cbDataRangeHasHeader {
            get {
                return ResourceManager.GetString("cbDataRangeHasHeader", resourceCulture);
            }
        }
        
        internal static string cbDataRangeHasHeaderSSR {
            get {
                return ResourceManager.GetString("cbDataRangeHasHeaderSSR", resourceCulture);
            }
        }
        
        internal static string cbFirstRangeHasHeaderCTR {
            get {
                return ResourceManager.GetString("cbFirstRangeHasHeaderCTR", resourceCulture);
            }
        }
        
        internal static string cbIgnoreEmptyValues {
            get {
                return ResourceManager.GetString("cbIgnoreEmptyValues", resourceCulture);
            }
        }
        
        internal static string cbIgnoreEmptyValuesCTR {
            get {
                return ResourceManager.GetString("cbIgnoreEmptyValuesCTR", resourceCulture);
            }
        }
        
        internal static string cbIgnoreEmptyValuesSSR {
            get {
                return ResourceManager.GetString("cbIgnoreEmptyValuesSSR", resourceCulture);
            }
        }
        
        internal static string cbQuickRemove_CreateBackupWorksheet {
            get {
                return ResourceManager.GetString("cbQuickRemove_CreateBackupWorksheet", resourceCulture);
            }
        }
        
        internal static string cbSecondRangeHasHeaderCTR {
            get {
                return ResourceManager.GetString("cbSecondRangeHasHeaderCTR", resourceCulture);
            }
        }
        
        internal static string CloseButtonText {
            get {
                return ResourceManager.GetString("CloseButtonText", resourceCulture);
            }
        }
        
        internal static string cmbActionItems1 {
            get {
                return ResourceManager.GetString("cmbActionItems1", resourceCulture);
            }
        }
        
        internal static string cmbActionItems2 {
            get {
                return ResourceManager.GetString("cmbActionItems2", resourceCulture);
            }
        }
        
        internal static string cmbActionItems3 {
            get {
                return ResourceManager.GetString("cmbActionItems3", resourceCulture);
            }
        }
        
        internal static string cmbActionItems4 {
            get {
                return ResourceManager.GetString("cmbActionItems4", resourceCulture);
            }
        }
        
        internal static string cmbActionItems5 {
            get {
                return ResourceManager.GetString("cmbActionItems5", resourceCulture);
            }
        }
        
        internal static string cmbActionItems6 {
            get {
                return ResourceManager.GetString("cmbActionItems6", resourceCulture);
            }
        }
        
        internal static string colActionColumnCTR {
            get {
                return ResourceManager.GetString("colActionColumnCTR", resourceCulture);
            }
        }
        
        internal static string colFirstRangeColumnCTR {
            get {
                return ResourceManager.GetString("colFirstRangeColumnCTR", resourceCulture);
            }
        }
        
        internal static string colFirstRangeRowContentCTR {
            get {
                return ResourceManager.GetString("colFirstRangeRowContentCTR", resourceCulture);
            }
        }
        
        internal static string colSecondRangeColumnCTR {
            get {
                return ResourceManager.GetString("colSecondRangeColumnCTR", resourceCulture);
            }
        }
        
        internal static string commandBarButton1Caption {
            get {
                return ResourceManager.GetString("commandBarButton1Caption", resourceCulture);
            }
        }
        
        internal static string commandBarButton1TooltipText {
            get {
                return ResourceManager.GetString("commandBarButton1TooltipText", resourceCulture);
            }
        }
        
        internal static string commandBarButton2Caption {
            get {
                return ResourceManager.GetString("commandBarButton2Caption", resourceCulture);
            }
        }
        
        internal static string commandBarButton2TooltipText {
            get {
                return ResourceManager.GetString("commandBarButton2TooltipText", resourceCulture);
            }
        }
        
        internal static string commandBarButton3Caption {
            get {
                return ResourceManager.GetString("commandBarButton3Caption", resourceCulture);
            }
        }
        
        internal static string commandBarButton3TooltipText {
            get {
                return ResourceManager.GetString("commandBarButton3TooltipText", resourceCulture);
            }
        }
        
        internal static string commandBarPopupButton1Caption {
            get {
                return ResourceManager.GetString("commandBarPopupButton1Caption", resourceCulture);
            }
        }
        
        internal static string commandBarPopupButton2Caption {
            get {
                return ResourceManager.GetString("commandBarPopupButton2Caption", resourceCulture);
            }
        }
        
        internal static string commandBarPopupButton3Caption {
            get {
                return ResourceManager.GetString("commandBarPopupButton3Caption", resourceCulture);
            }
        }
        
        internal static string CopyOptionsRadiobuttonsCaption {
            get {
                return ResourceManager.GetString("CopyOptionsRadiobuttonsCaption", resourceCulture);
            }
        }
        
        internal static string edDuplicatesColorAutomaticColorButtonCaption {
            get {
                return ResourceManager.GetString("edDuplicatesColorAutomaticColorButtonCaption", resourceCulture);
            }
        }
        
        internal static string FinishButtonText {
            get {
                return ResourceManager.GetString("FinishButtonText", resourceCulture);
            }
        }
        
        internal static string FirstRangeRowContentSSR {
            get {
                return ResourceManager.GetString("FirstRangeRowContentSSR", resourceCulture);
            }
        }
        
        internal static string FirstRowDataColumn {
            get {
                return ResourceManager.GetString("FirstRowDataColumn", resourceCulture);
            }
        }
        
        internal static string gbCurrentSettings {
            get {
                return ResourceManager.GetString("gbCurrentSettings", resourceCulture);
            }
        }
        
        internal static string lblAction {
            get {
                return ResourceManager.GetString("lblAction", resourceCulture);
            }
        }
        
        internal static string lblActionWarningText {
            get {
                return ResourceManager.GetString("lblActionWarningText", resourceCulture);
            }
        }
        
        internal static string lblComparedColumns {
            get {
                return ResourceManager.GetString("lblComparedColumns", resourceCulture);
            }
        }
        
        internal static string lblFindDuplicatesAnd1stOccurencesSSRInfo {
            get {
                return ResourceManager.GetString("lblFindDuplicatesAnd1stOccurencesSSRInfo", resourceCulture);
            }
        }
        
        internal static string lblFindDuplicatesCTRInfo {
            get {
                return ResourceManager.GetString("lblFindDuplicatesCTRInfo", resourceCulture);
            }
        }
        
        internal static string lblFindDuplicatesSSRInfo {
            get {
                return ResourceManager.GetString("lblFindDuplicatesSSRInfo", resourceCulture);
            }
        }
        
        internal static string lblFindUniquesAnd1stOccurencesSSRInfo {
            get {
                return ResourceManager.GetString("lblFindUniquesAnd1stOccurencesSSRInfo", resourceCulture);
            }
        }
        
        internal static string lblFindUniquesCTRInfo {
            get {
                return ResourceManager.GetString("lblFindUniquesCTRInfo", resourceCulture);
            }
        }
        
        internal static string lblFindUniquesSSRInfo {
            get {
                return ResourceManager.GetString("lblFindUniquesSSRInfo", resourceCulture);
            }
        }
        
        internal static string lblFinishMessage {
            get {
                return ResourceManager.GetString("lblFinishMessage", resourceCulture);
            }
        }
        
        internal static string lblRowsCount {
            get {
                return ResourceManager.GetString("lblRowsCount", resourceCulture);
            }
        }
        
        internal static string lblRowsCountLabel {
            get {
                return ResourceManager.GetString("lblRowsCountLabel", resourceCulture);
            }
        }
        
        internal static string lblSelectDataRange {
            get {
                return ResourceManager.GetString("lblSelectDataRange", resourceCulture);
            }
        }
        
        internal static string lblSelectedCountCTR {
            get {
                return ResourceManager.GetString("lblSelectedCountCTR", resourceCulture);
            }
        }
        
        internal static string lblSelectedCountSSR {
            get {
                return ResourceManager.GetString("lblSelectedCountSSR", resourceCulture);
            }
        }
        
        internal static string lblSelectSecondRange {
            get {
                return ResourceManager.GetString("lblSelectSecondRange", resourceCulture);
            }
        }
        
        internal static string lblSingleRangeAction {
            get {
                return ResourceManager.GetString("lblSingleRangeAction", resourceCulture);
            }
        }
        
        internal static string lblSingleRangeKeyColumns {
            get {
                return ResourceManager.GetString("lblSingleRangeKeyColumns", resourceCulture);
            }
        }
        
        internal static string msgTotalKeyColumnsInfoLineFormat {
            get {
                return ResourceManager.GetString("msgTotalKeyColumnsInfoLineFormat", resourceCulture);
            }
        }
        
        internal static string NamesColumn {
            get {
                return ResourceManager.GetString("NamesColumn", resourceCulture);
            }
        }
        
        internal static string NamesColumnSSR {
            get {
                return ResourceManager.GetString("NamesColumnSSR", resourceCulture);
            }
        }
        
        internal static string NextButtonText {
            get {
                return ResourceManager.GetString("NextButtonText", resourceCulture);
            }
        }
        
        internal static string NoneColumnName {
            get {
                return ResourceManager.GetString("NoneColumnName", resourceCulture);
            }
        }
        
        internal static string rbActAddStatusColumn {
            get {
                return ResourceManager.GetString("rbActAddStatusColumn", resourceCulture);
            }
        }
        
        internal static string rbActColorDuplicates {
            get {
                return ResourceManager.GetString("rbActColorDuplicates", resourceCulture);
            }
        }
        
        internal static string rbActCopyDuplicates {
            get {
                return ResourceManager.GetString("rbActCopyDuplicates", resourceCulture);
            }
        }
        
        internal static string rbActDeleteDuplicates {
            get {
                return ResourceManager.GetString("rbActDeleteDuplicates", resourceCulture);
            }
        }
        
        internal static string rbActMoveDuplicates {
            get {
                return ResourceManager.GetString("rbActMoveDuplicates", resourceCulture);
            }
        }
        
        internal static string rbActSelectDuplicates {
            get {
                return ResourceManager.GetString("rbActSelectDuplicates", resourceCulture);
            }
        }
        
        internal static string rbCopyToExistingSheet {
            get {
                return ResourceManager.GetString("rbCopyToExistingSheet", resourceCulture);
            }
        }
        
        internal static string rbCopyToNewSheet {
            get {
                return ResourceManager.GetString("rbCopyToNewSheet", resourceCulture);
            }
        }
        
        internal static string rbCopyToNewWorkbook {
            get {
                return ResourceManager.GetString("rbCopyToNewWorkbook", resourceCulture);
            }
        }
        
        internal static string rbFindDuplicatesAnd1stOccurencesSSR {
            get {
                return ResourceManager.GetString("rbFindDuplicatesAnd1stOccurencesSSR", resourceCulture);
            }
        }
        
        internal static string rbFindDuplicatesCTR {
            get {
                return ResourceManager.GetString("rbFindDuplicatesCTR", resourceCulture);
            }
        }
        
        internal static string rbFindDuplicatesSSR {
            get {
                return ResourceManager.GetString("rbFindDuplicatesSSR", resourceCulture);
            }
        }
        
        internal static string rbFindUniquesAnd1stOccurencesSSR {
            get {
                return ResourceManager.GetString("rbFindUniquesAnd1stOccurencesSSR", resourceCulture);
            }
        }
        
        internal static string rbFindUniquesCTR {
            get {
                return ResourceManager.GetString("rbFindUniquesCTR", resourceCulture);
            }
        }
        
        internal static string rbFindUniquesSSR {
            get {
                return ResourceManager.GetString("rbFindUniquesSSR", resourceCulture);
            }
        }
        
        internal static string ribbonButton1Caption {
            get {
                return ResourceManager.GetString("ribbonButton1Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButton1ScreenTip {
            get {
                return ResourceManager.GetString("ribbonButton1ScreenTip", resourceCulture);
            }
        }
        
        internal static string ribbonButton1ScreenTipR2017 {
            get {
                return ResourceManager.GetString("ribbonButton1ScreenTipR2017", resourceCulture);
            }
        }
        
        internal static string ribbonButton1SuperTip {
            get {
                return ResourceManager.GetString("ribbonButton1SuperTip", resourceCulture);
            }
        }
        
        internal static string ribbonButton2Caption {
            get {
                return ResourceManager.GetString("ribbonButton2Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButton2CaptionR2017 {
            get {
                return ResourceManager.GetString("ribbonButton2CaptionR2017", resourceCulture);
            }
        }
        
        internal static string ribbonButton2ScreenTip {
            get {
                return ResourceManager.GetString("ribbonButton2ScreenTip", resourceCulture);
            }
        }
        
        internal static string ribbonButton2SuperTip {
            get {
                return ResourceManager.GetString("ribbonButton2SuperTip", resourceCulture);
            }
        }
        
        internal static string ribbonButton3Caption {
            get {
                return ResourceManager.GetString("ribbonButton3Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButton3CaptionR2017 {
            get {
                return ResourceManager.GetString("ribbonButton3CaptionR2017", resourceCulture);
            }
        }
        
        internal static string ribbonButton3ScreenTip {
            get {
                return ResourceManager.GetString("ribbonButton3ScreenTip", resourceCulture);
            }
        }
        
        internal static string ribbonButton3ScreenTipR2017 {
            get {
                return ResourceManager.GetString("ribbonButton3ScreenTipR2017", resourceCulture);
            }
        }
        
        internal static string ribbonButton3SuperTip {
            get {
                return ResourceManager.GetString("ribbonButton3SuperTip", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicate1Caption {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicate1Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicate2Caption {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicate2Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicate3Caption {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicate3Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicate4Caption {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicate4Caption", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicateDescription1 {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicateDescription1", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicateDescription2 {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicateDescription2", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicateDescription3 {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicateDescription3", resourceCulture);
            }
        }
        
        internal static string ribbonButtonDuplicateDescription4 {
            get {
                return ResourceManager.GetString("ribbonButtonDuplicateDescription4", resourceCulture);
            }
        }
        
        internal static string ribbonGroupCaption {
            get {
                return ResourceManager.GetString("ribbonGroupCaption", resourceCulture);
            }
        }
        
        internal static string ribbonMenuSeparator {
            get {
                return ResourceManager.GetString("ribbonMenuSeparator", resourceCulture);
            }
        }
        
        internal static string RunButtonText {
            get {
                return ResourceManager.GetString("RunButtonText", resourceCulture);
            }
        }
        
        internal static string SelectColumn {
            get {
                return ResourceManager.GetString("SelectColumn", resourceCulture);
            }
        }
        
        internal static string SelectDuplicateModeCTRRadiobuttonsCaption {
            get {
                return ResourceManager.GetString("SelectDuplicateModeCTRRadiobuttonsCaption", resourceCulture);
            }
        }
        
        internal static string SelectDuplicateModeSSRRadiobuttonsCaption {
            get {
                return ResourceManager.GetString("SelectDuplicateModeSSRRadiobuttonsCaption", resourceCulture);
            }
        }
        
        internal static string sheetsTreeColumn {
            get {
                return ResourceManager.GetString("sheetsTreeColumn", resourceCulture);
            }
        }
        
        internal static string StopButtonText {
            get {
                return ResourceManager.GetString("StopButtonText", resourceCulture);
            }
        }
        
        internal static string tabCaption {
            get {
                return ResourceManager.GetString("tabCaption", resourceCulture);
            }
        }
        
        internal static string txtActions {
            get {
                return ResourceManager.GetString("txtActions", resourceCulture);
            }
        }
        
        internal static string txtFinish {
            get {
                return ResourceManager.GetString("txtFinish", resourceCulture);
            }
        }
        
        internal static string txtKeyColumnsCTT {
            get {
                return ResourceManager.GetString("txtKeyColumnsCTT", resourceCulture);
            }
        }
        
        internal static string txtKeyColumnsDRduplicates {
            get {
                return ResourceManager.GetString("txtKeyColumnsDRduplicates", resourceCulture);
            }
        }
        
        internal static string txtKeyColumnsDRuniques {
            get {
                return ResourceManager.GetString("txtKeyColumnsDRuniques", resourceCulture);
            }
        }
        
        internal static string txtSearchMode {
            get {
                return ResourceManager.GetString("txtSearchMode", resourceCulture);
            }
        }
        
        internal static string txtSelectDuplicateModeCTT {
            get {
                return ResourceManager.GetString("txtSelectDuplicateModeCTT", resourceCulture);
            }
        }
        
        internal static string txtSelectDuplicateModeDR {
            get {
                return ResourceManager.GetString("txtSelectDuplicateModeDR", resourceCulture);
            }
        }
        
        internal static string txtSelectRanges1CTT {
            get {
                return ResourceManager.GetString("txtSelectRanges1CTT", resourceCulture);
            }
        }
        
        internal static string txtSelectRangesCTT {
            get {
                return ResourceManager.GetString("txtSelectRangesCTT", resourceCulture);
            }
        }
    }
}
