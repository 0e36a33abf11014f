/*
 * The offer shown in the last days of a trial: buy a licence now, while the trial lasts.
 */
using System.Windows.Forms;

namespace ValriVia.Templates
{
    public static class specialOffer
    {
        public static void Execute()
        {
            MessageBox.Show("Your trial period ends in a few days. Buy a licence now to go on using the add-in without a break.",
                "Special offer", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
