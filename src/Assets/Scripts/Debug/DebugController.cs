using UnityEngine;
using VerticalSys;
using VerticalSys.Localization;

public class DebugController : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space)) {

            Debug.Log("adding words to current folder");
            SingletonScriptableObject<ContentManager>.Instance.generateDefaultContent().getAllWords().ForEach(w => SingletonScriptableObject<SubjectManager>.Instance.GetCurrentSubjectFolder().addWord(w));
        }

        if (Input.GetKeyDown(KeyCode.Space) && Input.GetKey(KeyCode.LeftShift))
        {
            var s = SingletonScriptableObject<SubjectManager>.Instance.GetCurrentSubjectFolder();
            s.addAllPictures(SingletonScriptableObject<GameManager>.Instance.getPicturesBySubjectId(s.subjectData.subjectId));
            s.addAllTitles(SingletonScriptableObject<GameManager>.Instance.getTitlesBySubjectId(s.subjectData.subjectId));
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            SingletonScriptableObject<LocalizationManager>.Instance.nextLang();
        }

        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            SingletonScriptableObject<DayTimeManager>.Instance.minutesPerSec.Value += 1.0f;
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            SingletonScriptableObject<DayTimeManager>.Instance.minutesPerSec.Value -= 1.0f;
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            SingletonScriptableObject<GameManager>.Instance.gameCompleteEvent.Raise();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            SingletonScriptableObject<GameManager>.Instance.gameOverEvent.Raise();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            SingletonScriptableObject<PlayerManager>.Instance.currentObjectiveData.articleCount.changeValueBy(1);
        }


        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SingletonScriptableObject<PlayerManager>.Instance.addPlayerXp(50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SingletonScriptableObject<PlayerManager>.Instance.addPlayerReput(50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SingletonScriptableObject<PlayerManager>.Instance.addPlayerReput(-50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            SingletonScriptableObject<PlayerManager>.Instance.dailyObjectiveFailedCount.changeValueBy(-1);
        }

      
    }

}
