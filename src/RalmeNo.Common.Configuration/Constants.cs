/*
 * Holds two five-entry maps from culture names to language codes; both ignore key case, so "EN-us"
 * finds "en", and they differ only for zh-CN.
 */
using System;
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.AveLicense;

namespace RalmeNo.Common.Configuration
{
    public static class Constants
    {
        public static readonly Dictionary<string, string> GoogleLanguagePathMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "en-US", "en" },
            { "ja-JP", "ja" },
            { "zh-CN", "zh-CN" },
            { "fr-FR", "fr" },
            { "de-DE", "de" }
        };

        public static readonly Dictionary<string, string> BingLanguagePathMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "en-US", "en" },
            { "ja-JP", "ja" },
            { "zh-CN", "zh-CHS" },
            { "fr-FR", "fr" },
            { "de-DE", "de" }
        };

        /// <summary>
        /// Ignores productType and returns a new array on each call, so callers may change it.
        /// </summary>
        public static string[] GetDefaultLanguage(ProductType productType)
        {
            return new[] { "en-US", "ja-JP" };
        }
    }
}
