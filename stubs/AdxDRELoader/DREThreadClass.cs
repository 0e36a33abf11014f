/*
 * Stand-in for the licence engine (AdxDRELoader.DREThreadClass).
 *
 * It ALWAYS REFUSES: the product is not registered, not activated, and has no trial days left.
 * No setting, argument, registry value, environment variable, file or date changes that; there is
 * no key and no way to make one.
 */
using System;
using System.Windows.Forms;

namespace AdxDRELoader
{
    public class DREThreadClass
    {
        /// <summary>
        /// Loads the licence state of a product (its settings key and product code). There is no
        /// licence to load: the state stays refused.
        /// </summary>
        public void Method1(string productKey, string productCode)
        {
        }

        /// <summary>
        /// The activation dialogue of a product (its name, help file and host). Nothing can be
        /// activated: the user is told so and the state stays refused.
        /// </summary>
        public void Method2(string productName, string helpFilePath, string hostName)
        {
            MessageBox.Show(productName + " cannot be activated on this computer.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Lets go of the licence state.
        /// </summary>
        public void Method3()
        {
        }

        /// <summary>
        /// Registered: never.
        /// </summary>
        public bool Property3
        {
            get { return false; }
        }

        /// <summary>
        /// Activated: never.
        /// </summary>
        public bool Property4
        {
            get { return false; }
        }

        /// <summary>
        /// Who the product is registered to: nobody.
        /// </summary>
        public string Property5
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// The registration data: none.
        /// </summary>
        public string Property6
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Trial days left: none.
        /// </summary>
        public int Property7
        {
            get { return 0; }
        }
    }
}
