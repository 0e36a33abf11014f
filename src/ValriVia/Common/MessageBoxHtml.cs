/*
 * A message box for the older dialogues' texts, which hold simple HTML markup.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public static class MessageBoxHtml
    {
        private static readonly Regex tags = new Regex(@"<(/?)(\w+)[^>]*>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Shows the text with its markup laid out: &lt;br&gt; breaks the line, &lt;b&gt; and
        /// &lt;font&gt; are left out.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            string plain = tags.Replace(text ?? string.Empty, m => m.Groups[2].Value.ToLower() == "br" ? Environment.NewLine : string.Empty);
            return MessageBox.Show(plain, caption, buttons, icon);
        }
    }
}
