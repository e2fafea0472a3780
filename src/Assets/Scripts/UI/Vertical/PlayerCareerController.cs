/*
 * Runs the player career panel: XP and reputation bars, level and rank labels, the article count
 * and competence points. The player manager keeps real values next to "visual" copies.
 * checkRefresh pops gain bubbles for the differences and tweens each visual value toward the real
 * one, and refresh draws bars and texts from the visual values, so the display catches up
 * gradually. A level-up found in refresh raises the level-up event, which this class itself
 * handles by spawning a flying competence point that adds to the visual count when it lands.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;
using TMPro;

public class PlayerCareerController : MonoBehaviour
{
    /// <summary>
    /// Both bar tweens share this id, so setVisualValuesToActualValues can finish them together.
    /// </summary>
    const int DOTAG_BARANIM = 10;

    [Header("Refs")]
    public List<TextMeshProUGUI> xpAmountTexts = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> reputAmountTexts = new List<TextMeshProUGUI>();
    public GainBubblesController xpGainBubblesController;
    public GainBubblesController reputGainBubblesController;
    public GameObject competencePointPrefab;
    public Transform competencePointPopRoot;
    public Image xpFillImage;
    public Image reputFillImage;
    public ValueControlledColor reputControlledColor;
    public TextMeshProUGUI xpLvlText;
    public TextMeshProUGUI reputLvlText;
    public TextMeshProUGUI xpRank;
    public TextMeshProUGUI xpRankNext;
    public TextMeshProUGUI reputRank;
    public TextMeshProUGUI reputRankNext;
    public TextMeshProUGUI articleCountText;
    public TextMeshProUGUI playerName1;
    public TextMeshProUGUI playerName2;
    public TextMeshProUGUI availableCompText;
    public List<CompetenceObjectController> competenceObjectControllers = new List<CompetenceObjectController>();

    [Header("Params")]
    public float barAnimSpeed = 10.0f;
    public float barDelay = 1.0f;
    public Ease barAnimEase;
    public float compPointSpeed;
    public Ease compPointEase;

    /// <summary>
    /// The level computed from visual XP at the previous refresh; it is compared with the new level
    /// to detect level-ups as the bar passes thresholds.
    /// </summary>
    float lastXpLevel;

    void Start()
    {
        // Random lengths of 6 to 9 and 4 to 8 characters, because Random.Range with ints excludes
        // the upper bound.
        playerName1.text = VerticUtils.getRandomString(Random.Range(6, 10));
        playerName2.text = VerticUtils.getRandomString(Random.Range(4, 9));

        PlayerManager.Instance.currentObjectiveData.articleCount.register(updateArticleCount);
        RedactionManager.Instance.todaysObjectiveData.articleCount.register(updateArticleCount);

        LocalizationManager.Instance.changedLangEvent.register(onChangedLang);

        // Seeded before the first refresh, so refresh compares against the player's current level
        // rather than zero.
        lastXpLevel = PlayerManager.Instance.getPlayerXpLevel();
        PlayerManager.Instance.playerLevelUpXpEvent.register(onPlayerLvlUp);

        refresh();
    }

    void OnEnable()
    {

    }

    void OnDestroy()
    {
        PlayerManager.Instance.playerLevelUpXpEvent.unregister(onPlayerLvlUp);
        PlayerManager.Instance.currentObjectiveData.articleCount.unregister(updateArticleCount);
        RedactionManager.Instance.todaysObjectiveData.articleCount.unregister(updateArticleCount);
        LocalizationManager.Instance.changedLangEvent.unregister(onChangedLang);
    }

    public void setVisualValuesToActualValues()
    {
        // Jumps every tween tagged with the bar id to its end, so the visual XP and reputation
        // equal the real values at once.
        DOTween.Complete(DOTAG_BARANIM, false);
    }

    public void checkRefresh()
    {
        if (PlayerManager.Instance.experienceVisual.Value != PlayerManager.Instance.experience.Value)
        {
            // Bubbles show the pending difference, e.g. real XP 120 against visual 100 pops 20; a
            // loss gives a negative amount.
            xpGainBubblesController.popBubbles(PlayerManager.Instance.experience.Value - PlayerManager.Instance.experienceVisual.Value);
        }
        if (PlayerManager.Instance.reputationVisual.Value != PlayerManager.Instance.reputation.Value)
        {
            reputGainBubblesController.popBubbles(PlayerManager.Instance.reputation.Value - PlayerManager.Instance.reputationVisual.Value);
        }

        bool animating = false;
        if (PlayerManager.Instance.experienceVisual.Value != PlayerManager.Instance.experience.Value)
        {
            DOTween.To(() => PlayerManager.Instance.experienceVisual.Value, x => PlayerManager.Instance.experienceVisual.Value = x, PlayerManager.Instance.experience.Value, barAnimSpeed)
                .SetEase(barAnimEase)
                .SetDelay(barDelay)
                .SetId(DOTAG_BARANIM);
            animating = true;

            AudioManager.Instance.playByName("Increase", barDelay);
        }
        else if (PlayerManager.Instance.competencePointsVisual.Value != PlayerManager.Instance.getRemainingCompPoints())
        {
            PlayerManager.Instance.competencePointsVisual.Value = PlayerManager.Instance.getRemainingCompPoints();
        }

        if (PlayerManager.Instance.reputationVisual.Value != PlayerManager.Instance.reputation.Value)
        {
            DOTween.To(() => PlayerManager.Instance.reputationVisual.Value, x => PlayerManager.Instance.reputationVisual.Value = x, PlayerManager.Instance.reputation.Value, barAnimSpeed)
                .SetEase(barAnimEase)
                .SetDelay(barDelay)
                .SetId(DOTAG_BARANIM);
            animating = true;

            AudioManager.Instance.playByName("Increase", barDelay);
        }

        // Redraws here only when a tween was started; when no values differ, nothing is redrawn.
        if (animating)
        {
            refresh();
        }
    }

    public void refresh()
    {
        float visualXp = PlayerManager.Instance.experienceVisual.Value;
        float visualRep = PlayerManager.Instance.reputationVisual.Value;
        float xpProgress = 0.0f, reputProgress = 0.0f, xpCeil = 0.0f, reputCeil = 0.0f;
        int xpLvl = 0;

        // All of these come from the visual values, so bars, ceilings and levels follow the tween
        // rather than jumping to the real totals.
        xpProgress = PlayerManager.Instance.getXpCompletion(visualXp);
        reputProgress = PlayerManager.Instance.getReputCompletion(visualRep);
        xpLvl = PlayerManager.Instance.getPlayerLvlForXp(visualXp);
        xpCeil = PlayerManager.Instance.getCeilXpLevel(visualXp);
        reputCeil = PlayerManager.Instance.getCeilReputLevel(visualRep);

        xpFillImage.fillAmount = xpProgress;
        reputFillImage.fillAmount = reputProgress;
        // The color range follows the reputation clamp bounds, so the color reflects where the
        // visual reputation lies between its minimum and maximum.
        reputControlledColor.rangeValue = new Vector2(PlayerManager.Instance.reputation.minClampValue, PlayerManager.Instance.reputation.maxClampValue);
        reputControlledColor.refreshColor(visualRep);

        updateRankTexts();

        // "{0:0}" rounds to whole numbers, e.g. visual XP 149.6 with a ceiling of 200 reads "150 /
        // 200".
        xpAmountTexts.ForEach(t => t.text = string.Format("{0:0} / {1:0}", visualXp, xpCeil));
        reputAmountTexts.ForEach(t => t.text = string.Format("{0:0} / {1:0}", visualRep, reputCeil));

        updateArticleCount();

        foreach (CompetenceObjectController cc in competenceObjectControllers)
        {
            cc.refresh();
        }

        // Raised once per refresh in which the level rose, so visual XP that skips two levels
        // between refreshes raises it only once, and spawns only one flying point.
        if (lastXpLevel < xpLvl)
        {
            PlayerManager.Instance.playerLevelUpXpEvent.Raise();
        }
        lastXpLevel = xpLvl;
    }

    void updateArticleCount()
    {
        articleCountText.text = PlayerManager.Instance.currentObjectiveData.articleCount.Value + " / " + RedactionManager.Instance.todaysObjectiveData.articleCount.Value;
    }

    public void onPlayerLvlUp()
    {
        GameObject newCompPoint = GameObject.Instantiate(competencePointPrefab);
        newCompPoint.transform.SetParent(competencePointPopRoot, false);
        // The point flies to the available-points label; its completion callback adds to the
        // display and destroys the point.
        newCompPoint.transform.DOMove(availableCompText.transform.position, compPointSpeed).OnComplete(() => onCompPointComplete(newCompPoint)).SetEase(compPointEase);
    }

    void onCompPointComplete(GameObject compPoint)
    {
        // Capped at the real count, so extra landings never show more points than the player owns.
        PlayerManager.Instance.competencePointsVisual.Value = Mathf.Min(PlayerManager.Instance.competencePointsVisual.Value + 1, PlayerManager.Instance.competencePoints.Value);
        Destroy(compPoint);
    }

    void onChangedLang()
    {
        updateRankTexts();
    }

    void updateRankTexts()
    {
        float visualXp = PlayerManager.Instance.experienceVisual.Value;
        float visualRep = PlayerManager.Instance.reputationVisual.Value;
        int xpLvl = 0, reputLvl = 0;
        xpLvl = PlayerManager.Instance.getPlayerLvlForXp(visualXp);
        reputLvl = PlayerManager.Instance.getPlayerLvlForRep(visualRep);

        xpLvlText.text = Localization.Get("Level") + " " + xpLvl;
        reputLvlText.text = Localization.Get("Level") + " " + reputLvl;

        // Rank keys are clamped to the configured maximum, while the next rank may go one past it.
        // With a maximum of 5, level 5 shows Rank_Xp_5 and next Rank_Xp_6, and level 7 shows the
        // same pair.
        xpRank.text = Localization.Get("Rank_Xp_" + Mathf.Min(xpLvl, PlayerManager.Instance.maxXpRankLevel));
        xpRankNext.text = Localization.Get("Rank_Xp_" + Mathf.Min((xpLvl + 1), PlayerManager.Instance.maxXpRankLevel + 1));
        reputRank.text = Localization.Get("Rank_Reput_" + Mathf.Min(reputLvl, PlayerManager.Instance.maxReputRankLevel));
        reputRankNext.text = Localization.Get("Rank_Reput_" + Mathf.Min((reputLvl + 1), PlayerManager.Instance.maxReputRankLevel + 1));
    }
}
