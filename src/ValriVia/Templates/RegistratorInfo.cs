/*
 * What the about and trial dialogues show: the product, its version, where to buy it and get
 * support, and the licence state read from the licence engine (none: not registered, no trial).
 */
namespace ValriVia.Templates
{
    public class RegistratorInfo
    {
        public string ProductFullName { get; private set; }
        public string SupportMailto { get; private set; }
        public string SiteUrl { get; private set; }
        public string PurchaseUrl { get; private set; }
        public string Version { get; private set; }
        private readonly AdxDRELoader.DREThreadClass engine;

        public RegistratorInfo(string productFullName, string supportMailto, string siteUrl, string purchaseUrl,
            string version, string helpFilePath, AdxDRELoader.DREThreadClass engine)
        {
            ProductFullName = productFullName;
            SupportMailto = supportMailto;
            SiteUrl = siteUrl;
            PurchaseUrl = purchaseUrl;
            Version = version;
            this.engine = engine;
        }

        public bool Licensed
        {
            get { return engine != null && engine.Property3 && engine.Property4; }
        }

        public string LicenceState
        {
            get
            {
                if (Licensed)
                    return "This copy is registered and activated.";
                int trialDays = engine != null ? engine.Property7 : 0;
                if (trialDays > 0)
                    return string.Format("This copy is not registered. {0} day(s) of the trial period are left.", trialDays);
                return "This copy is not registered, and its trial period is over.";
            }
        }
    }
}
