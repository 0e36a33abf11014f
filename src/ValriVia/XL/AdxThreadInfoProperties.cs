/*
 * What the licence checks are given about the add-in: the licence engine's class, the product
 * strings, the add-in's assembly and icon, and which purchase page its buy-now link opens.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ValriVia.XL
{
    /// <summary>
    /// Selects the purchase page that a buy-now link opens.
    /// </summary>
    public enum AblebitsAddinBuyNowUrlCode
    {
        XLDR
    }

    /// <summary>
    /// Built fresh for every check by Consts.GetThreadInfoProperties and filled by Init.
    /// </summary>
    public class AdxThreadInfoProperties
    {
        public Type ThreadClass { get; private set; }
        public ResourceManager ProductStrings { get; private set; }
        public CultureInfo StringsCulture { get; private set; }
        public Assembly AddinAssembly { get; private set; }
        public Icon ProductIcon { get; private set; }
        public AblebitsAddinBuyNowUrlCode BuyNowUrlCode { get; private set; }

        /// <summary>
        /// A null culture reads the product strings in the current UI culture.
        /// </summary>
        public void Init(Type threadClass, ResourceManager productStrings, CultureInfo stringsCulture,
            Assembly addinAssembly, Icon productIcon, AblebitsAddinBuyNowUrlCode buyNowUrlCode)
        {
            ThreadClass = threadClass;
            ProductStrings = productStrings;
            StringsCulture = stringsCulture;
            AddinAssembly = addinAssembly;
            ProductIcon = productIcon;
            BuyNowUrlCode = buyNowUrlCode;
        }
    }
}
