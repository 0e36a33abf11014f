using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxHelper
{
    /// <summary>
    /// Keeps the add-in's floating forms that are alive, so the add-in can close and release
    /// them all when it unloads.
    /// </summary>
    [ComVisible(false)]
    public static class FormsManager
    {
        private static readonly List<Form> forms = new List<Form>();

        internal static void Register(Form form)
        {
            forms.Add(form);
        }

        internal static void Unregister(Form form)
        {
            forms.Remove(form);
        }

        public static void DisposeStatic()
        {
            foreach (Form form in forms.ToArray())
                form.Dispose();
            forms.Clear();
        }
    }
}
