/*
 * When each licence dialogue was last shown, kept under the product's options key, so that a
 * reminder is shown at most once a day.
 */
using System;

namespace ValriVia.XL
{
    public class DisplayModeParameters
    {
        /// <summary>
        /// Set by the add-in's manager when it starts; handed to every reminder check.
        /// </summary>
        public static DisplayModeParameters Instance { get; set; }

        private readonly string optionsKey;

        public DisplayModeParameters(string optionsKey)
        {
            this.optionsKey = optionsKey;
        }

        /// <summary>
        /// True unless the dialogue of this mode was already shown today.
        /// </summary>
        internal bool IsDue(AdxThreadInfoCheck.DialogueMode mode)
        {
            return adxRegSettings.RegGetIntValue(optionsKey, ValueName(mode), 0) < (int)DateTime.Today.ToOADate();
        }

        internal void SetShown(AdxThreadInfoCheck.DialogueMode mode)
        {
            adxRegSettings.RegSetIntValue(optionsKey, ValueName(mode), (int)DateTime.Today.ToOADate());
        }

        private static string ValueName(AdxThreadInfoCheck.DialogueMode mode)
        {
            return "LastShown" + mode;
        }
    }
}
