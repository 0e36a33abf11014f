/*
 * The licence gate and the licence reminders. A copy that is neither registered and activated nor
 * inside its trial does not pass the gate; the reminders show the trial or the about dialogue to
 * a copy that is not registered and activated, as DisplayModeParameters says.
 */
using ValriVia.XLDupRemover;

namespace ValriVia.XL
{
    public class AdxThreadInfoCheck
    {
        /// <summary>
        /// LostTrial: the first workbook activation, shown only when the trial is over.
        /// Evaluation: the wizard has opened. Standard: a run has completed.
        /// </summary>
        public enum DialogueMode
        {
            Standard,
            LostTrial,
            Evaluation
        }

        private readonly bool reminder;

        /// <summary>
        /// reminder is true where nothing waits on the check (the dialogues); false where a refused
        /// licence stops the caller, and the user is then told why.
        /// </summary>
        public AdxThreadInfoCheck(bool reminder)
        {
            this.reminder = reminder;
        }

        /// <summary>
        /// The gate before a wizard: false when the copy is neither licensed nor inside its trial.
        /// The usage statistics may be null.
        /// </summary>
        public bool Execute(AdxThreadInfoProperties properties, AddIns.Templates.Statistic.Statistic statistic)
        {
            using (AdxThreadInfo info = new AdxThreadInfo(properties))
            {
                bool cancel;
                Execute(info, out cancel);
                return !cancel;
            }
        }

        internal void Execute(AdxThreadInfo info, out bool cancel)
        {
            cancel = !IsLicensed(info) && info.TrialDays < Consts.TRIAL_MIN_DAYS_LEFT;
            if (cancel && !reminder)
                info.ShowTrialForm();
        }

        /// <summary>
        /// A reminder: nothing for a licensed copy; otherwise the trial dialogue (LostTrial only once
        /// the trial is over) or, after a run, the about dialogue. With checkDisplayMode each mode's
        /// dialogue is shown at most once a day, and never without display parameters.
        /// </summary>
        public void Execute(AdxThreadInfoProperties properties, DialogueMode mode, DisplayModeParameters parameters, bool checkDisplayMode)
        {
            using (AdxThreadInfo info = new AdxThreadInfo(properties))
            {
                if (IsLicensed(info))
                    return;
                if (mode == DialogueMode.LostTrial && info.TrialDays >= Consts.TRIAL_MIN_DAYS_LEFT)
                    return;
                if (checkDisplayMode && (parameters == null || !parameters.IsDue(mode)))
                    return;

                if (parameters != null)
                    parameters.SetShown(mode);
                if (mode == DialogueMode.Standard)
                    info.ShowAboutForm(false);
                else
                    info.ShowTrialForm();
            }
        }

        private static bool IsLicensed(AdxThreadInfo info)
        {
            return info.RegisteredVersion && info.ActivatedVersion;
        }
    }
}
