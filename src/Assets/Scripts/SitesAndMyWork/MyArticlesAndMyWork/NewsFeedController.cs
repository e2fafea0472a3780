/*
 * Shows the current site's URL, refreshing it on each siteChangedEvent; the listener is attached
 * in Start and removed in OnDestroy.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class NewsFeedController : MonoBehaviour
{
	public TextMeshProUGUI urlText;

	public SubjectData currentSubject;

	void Start()
	{
		SiteManager.Instance.siteChangedEvent.register(onSiteChanged);
	}

	void OnDestroy()
	{
		SiteManager.Instance.siteChangedEvent.unregister(onSiteChanged);
	}

	public void init()
	{
	}

	public void onSiteChanged()
	{
		this.urlText.text = SiteManager.Instance.currentSite.siteUrl;
	}
}
