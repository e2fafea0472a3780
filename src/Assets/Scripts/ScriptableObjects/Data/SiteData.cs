/*
 * Inspector asset grouping a site's name, tab label, URL string, MenuTree and ContentParams; it
 * has no behaviour.
 */
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Scriptables/Data/SiteData")]
public class SiteData : ScriptableObject
{
    public string siteName;
    public string siteTabName;
    public string siteUrl;
    public VerticalSys.MenuFlow.MenuTree siteTree;
    public ContentParams contentParams;
}
