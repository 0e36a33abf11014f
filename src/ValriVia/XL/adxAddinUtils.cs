/*
 * The add-in's place in the host: the culture of its texts and its open forms.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.XL
{
    [ComVisible(false)]
    public static class adxAddinUtils
    {
        /// <summary>
        /// The culture the add-in's localized texts are shown in: the user interface language.
        /// </summary>
        public static CultureInfo AddinCulture
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        /// <summary>
        /// The first open form that matches, or null.
        /// </summary>
        public static Form FindOpenAddinForm(Func<Form, bool> match)
        {
            foreach (Form form in Application.OpenForms)
                if (match(form))
                    return form;
            return null;
        }
    }
}
