/*
 * Shows one page of a list at a time, and previous and next moves stay within the list bounds.
 * Each move activates only the page at the current index and updates the optional counter text and
 * button states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PagesController : MonoBehaviour
{
    public TextMeshProUGUI indexText;
    public Button previousButton;
    public Button nextButton;
    public List<GameObject> pages = new List<GameObject>();

    int index = 0;

    void Start()
    {
        showCurrentPage();
    }

    public void nextPage()
    {
        // Clamped so that repeated next presses stay on the last page; with 4 pages the index
        // stops at 3.
        index = Mathf.Min(index + 1, pages.Count - 1);
        showCurrentPage();
    }

    public void previousPage()
    {
        index = Mathf.Max(index - 1, 0);
        showCurrentPage();
    }

    void showCurrentPage()
    {
        pages.ForEach(p => p.SetActive(pages.IndexOf(p) == index));
        if (indexText != null)
        {
            // Shown one-based: index 0 of 4 pages reads "1 / 4".
            indexText.text = (index + 1) + " / " + pages.Count;
        }
        if (previousButton != null)
        {
            previousButton.interactable = index > 0;
        }
        if (nextButton != null)
        {
            nextButton.interactable = index < pages.Count - 1;
        }
    }
}
