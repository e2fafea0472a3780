/*
 * Pages through TutorialManager's tutorial list by index. Every change shows that tutorial in the
 * shared page controller, writes an "n / total" label, and disables the previous or next button at
 * either end. The label and buttons are optional and are null-checked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class HelpPagesController : MonoBehaviour
{
    public TutoPageController tutoPageCtrl;
    public TextMeshProUGUI indexText;
    public Button previousButton;
    public Button nextButton;

    private int index = 0;

    void Start()
    {
        showCurrentPage();
    }

    public void nextPage()
    {
        // Clamps at the last index, so pressing next on the final page just redisplays it.
        index = Mathf.Min(index + 1, TutorialManager.Instance.tutorials.Count-1);
        showCurrentPage();
    }

    public void previousPage()
    {
        index = Mathf.Max(index - 1, 0);
        showCurrentPage();
    }

    private void showCurrentPage()
    {
        tutoPageCtrl.setContent(TutorialManager.Instance.tutorials[index]);
		tutoPageCtrl.Show();

        if (indexText != null)
        {
            // The label is one-based: index 0 of five tutorials shows "1 / 5".
            indexText.text = (index + 1) + " / " + TutorialManager.Instance.tutorials.Count;
        }

        if (previousButton != null)
        {
            previousButton.interactable = index > 0;
        }

        if (nextButton != null)
        {
            nextButton.interactable = index < (TutorialManager.Instance.tutorials.Count-1);
        }
    }

    private void hideCurrentPage()
    {		
		tutoPageCtrl.Hide();
    }
}
