/*
 * Shows one subject folder as a card and turns a click on that card into the current subject
 * choice. updateSubjectFolderDisplay fills the card from subjectFolder. selectSubjectFolder hands
 * that folder's subject to SubjectManager and then announces it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;

public class SubjectFolderController : MonoBehaviour
{
    public SubjectFolder subjectFolder;

    [Header("Refs")]
    public LocalizedText subjectText;
    public Image rubriqueImage;
    public TextMeshProUGUI contentText;
    public GameEvent subjectDataSelectedEvent;

    public void updateSubjectFolderDisplay()
    {
        subjectText.key = subjectFolder.subjectData.subjectId;
        // OnLocalize runs right after the key changes, so the shown text follows the new key.
        subjectText.OnLocalize();
        rubriqueImage.color = subjectFolder.subjectData.rubrique.color;
        // With, say, 3 titles, 2 pictures and 30 words this reads "3 T 2 P 30 W (5 tech, 4 buzz, 2
        // exclu)".
        contentText.text = string.Format("{0} T {1} P {2} W ({3} tech, {4} buzz, {5} exclu)",
            subjectFolder.GetTitles().Count, subjectFolder.GetPictures().Count, subjectFolder.getAllWords().Count,
            subjectFolder.getTechWords().Count, subjectFolder.getBuzzWords().Count, subjectFolder.getExcluWords().Count);
    }

    public void selectSubjectFolder()
    {
        // The subject is set before Raise, so listeners of the event read the new subject.
        SubjectManager.Instance.setCurrentSubjectData(subjectFolder.subjectData);
        subjectDataSelectedEvent.Raise();
    }
}
