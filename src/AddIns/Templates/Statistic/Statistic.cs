/*
 * Usage counters of the add-ins: how often each was started and how often it ran to its end. They
 * are read once per session and kept in the registry by Save.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ValriVia.XL;

namespace AddIns.Templates.Statistic
{
    /// <summary>
    /// The member names, not their numbers, go into the registry key through getKey, so renaming a
    /// member reads and writes under a new key and starts its counters again from zero.
    /// </summary>
    public enum Addin
    {
        DuplicateRemover,
        QuickDedupeTable,
        CompareTwoTables
    }

    [ComVisible(false)]
    public class StatisticItem
    {
        public int Start { get; set; }
        public int Finish { get; set; }
    }

    [ComVisible(false)]
    public class Statistic
    {
        /// <summary>
        /// Created on the first GetInstance call and kept for the rest of the process, so every
        /// caller shares one cache of counters.
        /// </summary>
        private static Statistic instance;
        /// <summary>
        /// Holds only the add-ins read through the indexer this session, and Save writes back just
        /// these.
        /// </summary>
        private readonly Dictionary<Addin, StatisticItem> items = new Dictionary<Addin, StatisticItem>();

        public static Statistic GetInstance()
        {
            if (instance == null)
                instance = new Statistic();
            return instance;
        }

        public StatisticItem this[Addin addin]
        {
            get
            {
                StatisticItem item;
                // The first read of an add-in loads both counters from the registry, with 0 for a
                // missing value. Later reads return the same object, so increments made on it add
                // up until Save stores them.
                if (!items.TryGetValue(addin, out item))
                {
                    string key = getKey(addin);
                    item = new StatisticItem
                    {
                        Start = adxRegSettings.RegGetIntValue(key, "Start", 0),
                        Finish = adxRegSettings.RegGetIntValue(key, "Finish", 0)
                    };
                    items[addin] = item;
                }
                return item;
            }
        }

        public void Save()
        {
            foreach (KeyValuePair<Addin, StatisticItem> pair in items)
            {
                string key = getKey(pair.Key);
                adxRegSettings.RegSetIntValue(key, "Start", pair.Value.Start);
                adxRegSettings.RegSetIntValue(key, "Finish", pair.Value.Finish);
            }
        }

        private static string getKey(Addin addin)
        {
            return adxRegSettings.GetOptionsRegistryKey("Statistic", addin.ToString());
        }
    }
}
