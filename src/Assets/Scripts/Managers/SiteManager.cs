/*
 * Tracks the current site and hands new articles to site controllers in turn. init must run before
 * assignArticle. It restarts the rotation and collects every loaded SiteController whose site is
 * listed in availableSites. It then switches to the starting site and raises siteChangedEvent with
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/SiteManager", fileName = "SiteManager")]
public class SiteManager : SingletonScriptableObject<SiteManager> {
	public List<SiteData> availableSites = new List<SiteData>();
	
	public SiteData startingSite;
	public SiteData currentSite;

	public GameEvent browsePreviousEvent;
	public GameEvent resetSitesEvent;

	public GameEvent refreshArticlesEvent;

	public GameEvent siteChangedEvent;

	private List<SiteController> siteControllers = new List<SiteController>();
	private int siteIndex;

	public void init()
	{
		this.siteIndex = 0;
		this.getAllAvailableSiteControllers();
		this.changeSite(startingSite);
	}

	void reset()
	{
		currentSite = null;
	}

	public void resetAllSites()
	{
		this.siteControllers.ForEach(s => s.resetSite());
	}

	public void changeSite(SiteData siteData)
	{
		this.currentSite = siteData;
		this.siteChangedEvent.Raise(siteData);
	}

	void getAllAvailableSiteControllers()
	{
		this.siteControllers.Clear();
		// FindObjectsOfTypeAll also returns inactive objects, so disabled site controllers are
		// included.
		foreach(SiteController s in Resources.FindObjectsOfTypeAll(typeof(SiteController)))
		{
			if (availableSites.Contains(s.siteData)) {
				this.siteControllers.Add(s);
			}
		}
	}
	
	SiteController getBestSiteToAssignArticle()
	{
		// Round robin: with three controllers, successive calls pick 0, 1, 2, 0. An empty list
		// makes the modulo throw.
		return siteControllers[(siteControllers.Count + siteIndex++) % siteControllers.Count];
	}

	public void assignArticle(ArticleData articleData)
	{
		this.getBestSiteToAssignArticle().articleDataList.Add(articleData);
	}

	public override void OnApplicationQuit()
	{
		this.reset();
	}
}
