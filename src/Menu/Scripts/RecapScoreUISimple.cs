/*
 * A compact variant that shows only the reputation colour and the experience and reputation rank
 * names. Unlike the full panel it never refreshes itself on enable or start, so refresh must be
 * called from outside before anything shows. After that, a language change updates only the rank
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using VerticalSys;
using VerticalSys.Localization;

public class RecapScoreUISimple : MonoBehaviour
{

    [Header("Refs")]
    public ValueControlledColor reputControlledColor;
    public TextMeshProUGUI xpRank;
    public TextMeshProUGUI reputRank;

    void Start()
    {
        LocalizationManager.Instance.changedLangEvent.register(onChangedLang);
    }

    void OnDestroy()
    {
        LocalizationManager.Instance.changedLangEvent.unregister(onChangedLang);
    }

    public void refresh()
    {
        float visualRep = PlayerManager.Instance.reputation.Value;

        // The colour range follows the reputation clamp bounds each time, before the value is
        // applied.
        reputControlledColor.rangeValue = new Vector2(PlayerManager.Instance.reputation.minClampValue, PlayerManager.Instance.reputation.maxClampValue);
        reputControlledColor.refreshColor(visualRep);

        updateRankTexts();
    }
    
    private void onChangedLang()
    {
        updateRankTexts();
    }

    private void updateRankTexts()
    {
        float visualXp = PlayerManager.Instance.experience.Value;
        float visualRep = PlayerManager.Instance.reputation.Value;
        int xpLevel = 0;
        int reputLevel = 0;

        xpLevel = PlayerManager.Instance.getPlayerLvlForXp(visualXp);
        reputLevel = PlayerManager.Instance.getPlayerLvlForRep(visualRep);


        // Levels above the highest rank reuse that rank's key.
        xpRank.text = Localization.Get("Rank_Xp_" + Mathf.Min(xpLevel, PlayerManager.Instance.maxXpRankLevel));
        reputRank.text = Localization.Get("Rank_Reput_" + Mathf.Min(reputLevel, PlayerManager.Instance.maxReputRankLevel));
    }
}
