/*
 * Displays one word. configureWordController fills the text from wordData, picks a font material
 * from the word's state and sets the rect's width to the text's preferred width. collectWord sets
 * the data's collected flag once, reports the word to the subject manager, switches to the
 * collected material and plays a sound. All materials come from WordManager's instance.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HighlightableElement))]
public class WordController : MonoBehaviour
{
    public WordData wordData;

    [Header("References")]
    public RectTransform rectTransform;
    public TextMeshProUGUI wordText;
    public GameObject previewObject;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void configureWordController()
    {
        wordText.text = wordData.wordString;
        changeMaterial(getKindMaterial());
        rectTransform.sizeDelta = new Vector2(getWidth(), rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// The flags are checked in a fixed order, so a collected word shows as collected whatever else
    /// it is, and a word that is both buzz and tech shows as buzz.
    /// </summary>
    Material getKindMaterial()
    {
        if (wordData.isCollected)
        {
            return WordManager.Instance.collectedMat;
        }
        if (wordData.isBuzz)
        {
            return WordManager.Instance.buzzMat;
        }
        if (wordData.isTech)
        {
            return WordManager.Instance.techMat;
        }
        if (wordData.isExclu)
        {
            return WordManager.Instance.excluMat;
        }
        return WordManager.Instance.defaultMat;
    }

    public float getWidth()
    {
        return wordText.preferredWidth;
    }

    public void deactivateLayoutElements()
    {
        foreach (ContentSizeFitter fitter in GetComponentsInChildren<ContentSizeFitter>())
        {
            fitter.enabled = false;
        }
    }

    public void changeMaterial(Material material)
    {
        wordText.fontMaterial = material;
    }

    public void collectWord()
    {
        if (!wordData.isCollected)
        {
            wordData.isCollected = true;
            SubjectManager.Instance.collectWord(this);
            changeMaterial(WordManager.Instance.collectedMat);
            AudioManager.Instance.playByName("CollectItem");
        }
    }
}
