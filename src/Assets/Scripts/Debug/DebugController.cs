/*
 * Keyboard debug shortcuts polled every frame: each key calls a singleton manager directly to
 * inject content, switch language, change the time rate, raise end-of-game events or change player
 * stats.
 */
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
        // Shift+Space also passes this check, so holding Shift adds the default words as well as
        // the pictures and titles below.
        if(Input.GetKeyDown(KeyCode.Space)) {

            Debug.Log("adding words to current folder");
            // Builds a fresh default content set and adds each of its words to the currently
            // selected subject folder.
            ContentManager.Instance.generateDefaultContent().getAllWords().ForEach(w => SubjectManager.Instance.GetCurrentSubjectFolder().addWord(w));
        }

        if (Input.GetKeyDown(KeyCode.Space) && Input.GetKey(KeyCode.LeftShift))
        {
            var s = SubjectManager.Instance.GetCurrentSubjectFolder();
            // Pictures and titles are looked up by the folder's subject id, so only those for that
            // subject are added.
            s.addAllPictures(GameManager.Instance.getPicturesBySubjectId(s.subjectData.subjectId));
            s.addAllTitles(GameManager.Instance.getTitlesBySubjectId(s.subjectData.subjectId));
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            LocalizationManager.Instance.nextLang();
        }

        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            // Each keypad press changes the time rate by one minute per second.
            DayTimeManager.Instance.minutesPerSec.Value += 1.0f;
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            DayTimeManager.Instance.minutesPerSec.Value -= 1.0f;
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            // W and X raise the game-complete and game-over events directly, outside normal play.
            GameManager.Instance.gameCompleteEvent.Raise();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            GameManager.Instance.gameOverEvent.Raise();
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            // P counts one more published article toward the current objective without crafting
            // one.
            PlayerManager.Instance.currentObjectiveData.articleCount.changeValueBy(1);
        }


        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Keys 1, 2 and 3 grant 50 XP, add 50 reputation and remove 50 reputation
            // respectively.
            PlayerManager.Instance.addPlayerXp(50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            PlayerManager.Instance.addPlayerReput(50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            PlayerManager.Instance.addPlayerReput(-50);
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            // Key 0 lowers the failed daily objective count by one.
            PlayerManager.Instance.dailyObjectiveFailedCount.changeValueBy(-1);
        }

      
    }

}
