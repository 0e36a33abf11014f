/*
 * Maps keys, such as enum values, to a group of buttons so the checked button can be read or set
 * as one key value.
 */
using System.Collections.Generic;
using ValriVia.XLDupRemover.Classes;
using ValriVia.AdxControls;

namespace ValriVia.XLDupRemover.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class RadioButtonsEnum<TKey, TValue> where TKey : struct where TValue : System.Windows.Forms.ButtonBase
    {
        private Dictionary<TKey, TValue> dictionary;


        public RadioButtonsEnum()
        {
            dictionary = new Dictionary<TKey, TValue>();
        }


        public TKey Value
        {
            get
            {
                // With no button checked the result stays default(TKey); with several checked, the
                // first in dictionary enumeration order wins.
                TKey result = new TKey();

                foreach (KeyValuePair<TKey, TValue> kvp in dictionary)
                {
                    // ButtonBase has no Checked member, so it is resolved at run time; a button
                    // without Checked throws RuntimeBinderException.
                    if (((dynamic)kvp.Value).Checked)
                    {
                        result = kvp.Key;
                        break;
                    }
                }

                return result;
            }

            // A key never added throws KeyNotFoundException.
            set
            {
                ((dynamic)dictionary[value]).Checked = true;
            }
        }


        public void Add(TKey key, TValue value)
        {
            // Indexer assignment lets a repeated key replace its earlier button instead of
            // throwing.
            dictionary[key] = value;
        }
    }
}
