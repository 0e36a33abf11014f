/*
 * What the add-in hands to the licence checks about itself: the licence engine's class, the product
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
    /// The product as its purchase page names it.
    /// </summary>
    public enum AblebitsAddinBuyNowUrlCode
    {
        XLDR
    }

    /// <summary>
    /// Built fresh for every check by Consts.GetThreadInfoProperties. The checks load the licence
    /// engine themselves (AdxThreadInfo) and read nothing of what Init is given.
    /// </summary>
    public class AdxThreadInfoProperties
    {
        public void Init(Type threadClass, ResourceManager productStrings, CultureInfo stringsCulture,
            Assembly addinAssembly, Icon productIcon, AblebitsAddinBuyNowUrlCode buyNowUrlCode)
        {
        }
    }
}
