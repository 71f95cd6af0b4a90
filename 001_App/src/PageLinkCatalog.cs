/*
 * Holds a fixed list of four page links, each pairing localized text with a relative URI, built
 * once and handed out through one static accessor.
 */
using System;
using App;

internal sealed class PageLinkCatalog {
    public PageLinkCatalog() {
    }
    /// <summary>
    /// Built once when the type is first used, so texts and URIs reflect the resource lookups at
    /// that moment.
    /// </summary>
    private static PageLink[] pageLinks = new PageLink[]{new PageLink(App.LocalizedStrings.GetText2130852426(), new System.Uri(ResourceStrings.GetString(2130888862), System.UriKind.Relative)), new PageLink(App.LocalizedStrings.GetText2130848730(), new System.Uri(ResourceStrings.GetString(2130889082), System.UriKind.Relative)), new PageLink(App.LocalizedStrings.GetText2130848682(), new System.Uri(ResourceStrings.GetString(2130889046), System.UriKind.Relative)), new PageLink(App.LocalizedStrings.GetText2130852397(), new System.Uri(ResourceStrings.GetString(2130889011), System.UriKind.Relative))};
    /// <summary>
    /// Returns the shared array itself, so any element a caller replaces is seen by later callers.
    /// </summary>
    internal static PageLink[] GetPageLinks() {
        return pageLinks;
    }
}
