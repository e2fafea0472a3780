/*
 * Fills one credits line from its value string, according to which components the object has. A
 * LocalizedText uses the trimmed value as its key when that key exists and is disabled otherwise.
 * A TextMeshPro text gets the raw value, and an Image gets the atlas sprite with the trimmed name.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class CreditLineController : MonoBehaviour
{
    public string value;
    public CreditsController creditsController;

    public void init()
    {
        var lt = GetComponent<LocalizedText>();
        if(lt != null)
        {
            // When the key is missing, the LocalizedText is disabled, so the raw text set below
            // stays on screen.
            if (Localization.Exists(value.Trim()))
            {
                lt.key = value.Trim();
            }
            else
            {
                lt.enabled = false;
            }
        }
        var t = GetComponent<TMPro.TextMeshProUGUI>();
        if(t != null)
        {
            t.text = value;
        }
        Image im = GetComponent<Image>();
        if(im != null)
        {
            im.sprite = creditsController.atlas.GetSprite(value.Trim());
        }
        
    }
}
