/*
 * Shows the player's published articles one at a time, with previous and next navigation.
 * Switching first plays a transition forward. onComplete then redraws with the new index and plays
 * the transition back. The first time an article is shown, its isRevealed flag is set and a chain
 * of reveal tweens starts, each step advancing through onSequenceStepComplete.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class MyWorkController : MonoBehaviour
{
	public GameObject noArticleObject;
	public GameObject someArticlesObject;
	public Button nextButton;
	public Button previousButton;

	public TextMeshProUGUI articleCount;
	
	public LocalizedText articleTitle;
	public RawImage articleImage;
	public TextMeshProUGUI articleContent;
	public OpinionController opinionController;
	public List<DG.Tweening.DOTweenAnimation> revealSequenceAnim = new List<DG.Tweening.DOTweenAnimation>();
	public DG.Tweening.DOTweenAnimation transitionAnim;

	public int currentIndex;
	public int sequenceStep;

	void Start () {
		this.currentIndex = 0;
	}

	void OnEnable()
	{
		// Opening the view jumps to the newest article; with none published the index is -1 and
		// the counter reads 0 / 0.
		this.currentIndex = PlayerManager.Instance.publishedArticles.Count - 1;
		this.refreshDisplay();
	}

    void refreshDisplay()
	{
		this.articleCount.text = (this.currentIndex + 1) + " / " + PlayerManager.Instance.publishedArticles.Count;

		someArticlesObject.SetActive(PlayerManager.Instance.publishedArticles.Count > 0);
		this.noArticleObject.SetActive(!someArticlesObject.activeSelf);

		if (PlayerManager.Instance.publishedArticles.Count > 0)
		{
			ArticleData articleData = PlayerManager.Instance.publishedArticles[this.currentIndex];
			if (articleData != null)
			{
				this.articleTitle.gameObject.SetActive(articleData.titleData != null);
				if(articleData.titleData != null)
				{
					this.articleTitle.key = articleData.titleData.titleId;
					this.articleTitle.OnLocalize();
				}
				
				this.articleImage.gameObject.SetActive(articleData.pictureData != null);
				if(articleData.pictureData != null)
				{
					this.articleImage.texture = articleData.pictureData.imageFile;
				}
				
				this.articleContent.text = articleData.contentData.getAllWordsToString();
				this.opinionController.articleData = articleData;
				this.opinionController.refreshDisplay();

				// The flag lives on the article data, so the reveal plays once per article, even
				// across reopenings of the view.
				if (!articleData.isRevealed) {
					articleData.isRevealed = true;
					this.sequenceStep = 0;
					// Every step is rewound first, so tweens already played for another article
					// start over.
					this.revealSequenceAnim.ForEach(t => t.DORewind());
					this.revealSequenceStep();
				}
			}
		}

		// Next is disabled on the last article and previous on the first.
		this.nextButton.interactable = (this.currentIndex < PlayerManager.Instance.publishedArticles.Count - 1);
		this.previousButton.interactable = (this.currentIndex > 0);
	}

	public void showNextArticle()
	{
		// The index changes now, but the display only updates in onComplete, after the transition.
		this.currentIndex = Mathf.Min(this.currentIndex + 1, PlayerManager.Instance.publishedArticles.Count - 1);
		this.transitionAnim.DOPlayForward();
	}

	public void showPreviousArticle()
	{
		this.currentIndex = Mathf.Max(this.currentIndex - 1, 0);
		this.transitionAnim.DOPlayForward();
	}

	public void onComplete()
	{
		this.refreshDisplay();
		this.transitionAnim.DOPlayBackwards();
	}

	private void revealSequenceStep()
	{
		// Past the last step the chain simply stops.
		if(this.sequenceStep < revealSequenceAnim.Count)
		{
			revealSequenceAnim[this.sequenceStep].DOPlay();
		}
	}

	public void onSequenceStepComplete()
	{
		this.sequenceStep++;
		this.revealSequenceStep();
	}

	/// <summary>
	/// Jumps every reveal tween to its end state.
	/// </summary>
	public void completeRevealSequence()
	{
		foreach(DG.Tweening.DOTweenAnimation anim in revealSequenceAnim)
		{
			anim.DOComplete();
		}
	}
}
