/*
 * Wraps one AdxDRELoader.DREThreadClass COM object, which is created and initialised in the
 * constructor and released in Dispose. It exposes that object's flags and day count, and reads two
 * of its string members by late-bound reflection. GenerateSupportMail builds a mailto link
 * describing the add-in, the Excel host and the locales. Both dialog methods put that link and the
 * same object into a RegistratorInfo and show a modal form. Dispose should come after any dialog
 * use, because the object handed to the forms is released there.
 */
using System;
using ValriVia.Common.XL;
using Office = Microsoft.Office.Core;

namespace ValriVia.XLDupRemover
{
    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Stays null when creation or initialisation throws; the guarded properties below check
        /// for that.
        /// </summary>
        private AdxDRELoader.DREThreadClass appObject = null;
        internal AdxDRELoader.DREThreadClass AppObject
        {
            get { return appObject; }
        }
        internal string InfRec
        {
            get
            {
                // Resolved by name at run time through InvokeMember with GetProperty; the cast
                // needs the member to return a string or null. This property has no null fallback,
                // so it needs a live object.
                return (string)appObject.GetType().InvokeMember(
                   "Property5", System.Reflection.BindingFlags.GetProperty, null, appObject, null);
            }
        }
        internal string DataPtr
        {
            get
            {
                // Same late-bound read as InfRec, against a different member name.
                return (string)appObject.GetType().InvokeMember(
                   "Property6", System.Reflection.BindingFlags.GetProperty, null, appObject, null);
            }
        }

        internal bool ActivatedVersion
        {
            // Falls back to false when no object exists, so callers can test it even after a
            // failed constructor.
            get { return (appObject != null) ? appObject.Property4 : false; }
        }
        internal bool RegisteredVersion
        {
            get { return (appObject != null) ? appObject.Property3 : false; }
        }
        internal int TrialDays
        {
            // Returns 0 when no object exists.
            get { return (appObject != null) ? appObject.Property7 : 0; }
        }

        internal AdxThreadInfo()
        {
            try
            {
                // Any exception from creation or from Method1 lands in the catch. The catch shows
                // a message box and leaves appObject null, so the constructor does not rethrow.
                appObject = new AdxDRELoader.DREThreadClass();
                if (appObject != null)
                    appObject.Method1("Northwind Software\\Duplicate Remover for Excel", "EDRW3");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(Consts.msgAdxThreadError, "Duplicate Remover for Microsoft Excel", 
                                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                appObject = null;
            }
        }
        internal AdxThreadInfo(ValriVia.XL.AdxThreadInfoProperties properties)
            : this()
        {
        }
        /// <summary>
        /// Method3 is called first because the object must still be alive for it; ReleaseComObject
        /// then decrements the runtime-callable wrapper's reference count.
        /// </summary>
        public void Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appObject);
            }
        }
        /// <summary>
        /// The version text is the product version plus a suffix that RegSuffixes selects by the
        /// ActivatedVersion flag, followed by a slash and the Excel version. Subject and body are
        /// each escaped with Uri.EscapeUriString, which turns spaces into %20 and the newline into
        /// %0A but leaves characters such as &amp; and ? unescaped.
        /// </summary>
        internal string GenerateSupportMail()
        {
            string appName = "PridaTix Duplicate Remover for Microsoft Excel";
            string mailTo = string.Empty;
            bool actVersion = ActivatedVersion;
            // The body adds "MUI Pack " only when Excel's install language ID differs from its UI
            // language ID; for example, 1033 against 1031 adds it, while 1033 against 1033 leaves
            // it out. The OS version string and the user's default LCID, turned into a culture's
            // English name, close the body.
            mailTo = string.Format("mailto:{0}?subject={1}&body={2}", "support@pridatix",
                    Uri.EscapeUriString(string.Format("{0} version {1}/{2}", appName, Consts.ProductVersion.ToString() + Consts.RegSuffixes[actVersion], adxExcelUtils.Application.ProductVersion)),
                                       Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                                                            appName, Consts.ProductVersion.ToString() + Consts.RegSuffixes[actVersion],
                                                                            adxExcelUtils.Application.ProductName, adxExcelUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                                                                            adxExcelUtils.Application.ProductVersion, adxExcelUtils.Application.ProductServicePack, 
                                                                            adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDInstall) != adxExcelUtils.Application.excelApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                                                                            adxExcelUtils.Application.excelCulture.EnglishName,
                                                                            System.Environment.OSVersion.VersionString,
                                                                            new System.Globalization.CultureInfo(ValriVia.Common.Windows.WinAPI.GetUserDefaultLCID()).EnglishName)));
            return mailTo;
        }
        /// <summary>
        /// A null control sends ShowAboutForm to the form constructor that takes no placement
        /// control.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCollection)
        {
            return ShowAboutForm(firstStartCollection, null);
        }
        internal System.Windows.Forms.DialogResult ShowAboutForm(bool firstStartCollection, System.Windows.Forms.Control centerInControl)
        {
            ValriVia.Templates.RegistratorInfo registratorInfo =
                                                    new ValriVia.Templates.RegistratorInfo(
                                                            "PridaTix Duplicate Remover for Microsoft Excel",
                                                            this.GenerateSupportMail(),
                                                            "http://www.pridatix/excel-remove-duplicates/index.php?r1=visitsite&r2=dre&r3=about",
                                                            "http://www.pridatix/purchase/index.php?r1=purchase&r2=dre&r3=about",
                                                            Consts.ProductVersion.ToString(),
                                                            Consts.ProductHelpFilePath,
                                                            appObject);
            ValriVia.Templates.aboutForm aForm = null;
            // The centring constructor is used only when a control is supplied.
            if (centerInControl != null)
            {
                aForm = new ValriVia.Templates.aboutForm(registratorInfo, centerInControl);
            }
            else
            {
                aForm = new ValriVia.Templates.aboutForm(registratorInfo);
            }
            // ShowDialog blocks until the form closes; the result is kept so it can still be
            // returned after the form is disposed.
            System.Windows.Forms.DialogResult result = aForm.ShowDialog();
            if (aForm != null)
            {
                aForm.Dispose(); aForm = null;
            }
            return result;
        }
        internal System.Windows.Forms.DialogResult ShowTrialForm()
        {
            // Built like the about-form info, except the fifth argument is the uninstall code
            // instead of the product version string.
            ValriVia.Templates.RegistratorInfo registratorInfo =
                                        new ValriVia.Templates.RegistratorInfo(
                                                "PridaTix Duplicate Remover for Microsoft Excel",
                                                this.GenerateSupportMail(),
                                                "http://www.pridatix/excel-remove-duplicates/index.php?r1=visitsite&r2=dre&r3=about",
                                                "http://www.pridatix/purchase/index.php?r1=purchase&r2=dre&r3=about",
                                                Consts.ProductUninstallCode,
                                                Consts.ProductHelpFilePath,
                                                appObject);
            // Unlike the about form, the trial form always opens with its default placement.
            ValriVia.Templates.trialForm aForm = new ValriVia.Templates.trialForm(registratorInfo);
            System.Windows.Forms.DialogResult result = aForm.ShowDialog();
            if (aForm != null)
            {
                aForm.Dispose(); aForm = null;
            }
            return result;
        }
    }
}
