/*
 * Enables the upgrade button and sets its localized label from the visual competence points and
 * the level's clamp maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class CompetenceObjectController : MonoBehaviour
{
    public Button upgradeButton;
    public TMPro.TextMeshProUGUI upgradeText;
    public GameInt competenceLevel;

    public void refresh()
    {
        // Needs at least one visual point and a level below maxClampValue; at the maximum the
        // label reads "Max".
        upgradeButton.interactable = PlayerManager.Instance.competencePointsVisual.Value > 0
                                    &&
                                    competenceLevel.Value < competenceLevel.maxClampValue;
        if (competenceLevel.Value < competenceLevel.maxClampValue)
        {
            upgradeText.text = Localization.Get("Upgrade");
        }
        else
        {
            upgradeText.text = Localization.Get("Max");
        }
    }
}
