/*
 * Plays queued dialogs one after another, revealing each text step character by character with a
 * typing sound. onStartDialog, registered on GameManager's start event, fills the dialogs list and
 * opens the dialog. startNextDialog then loads the entry at currentDialogIndex, and
 * displayCurrentString shows its steps until the sequence runs out, fires onComplete and moves on
 * to the next entry. next() either finishes the running reveal or advances one step, and once the
 * list is exhausted the dialogOpen variable is set to false.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VerticalSys;

public class DialogUI : MonoBehaviour
{
    [Header("Params")]
    public float displaySpeed = 1f;
    public float audioInterval = 0.05f;
    [Header("State")]
    public List<DialogData> dialogs = new List<DialogData>();
    [Header("Refs")]
    public TextMeshProUGUI charNameText;
    public TextMeshProUGUI dialogText;
    public Image characterImage;
    public GameObject nextButton;
    public GameBool dialogOpen;
    public AudioSource audioSource;
    public DialogData currentDialog;

    /// <summary>
    /// Position in the dialogs list and the step within the current sequence. initDialog resets the
    /// first; initNextDialog resets the second for each new dialog.
    /// </summary>
    private int currentDialogIndex;
    private int currentStringIndex;
    private int currentCharIndex;
    private bool textIsDisplayed;
    private int totalVisibleCharacters;
    private int visibleCount;
    private float lastAudioTime;

    /// <summary>
    /// True while a run is in progress, so incoming dialog lists are appended instead of replacing
    /// the queue.
    /// </summary>
    private bool started;

    void Start()
    {
        GameManager.Instance.startDialogEvent.register(onStartDialog);
    }

    void OnDestroy()
    {
        GameManager.Instance.startDialogEvent.unregister(onStartDialog);    
    }

    // Update is called once per frame
    void Update()
    {
        // The D key skips the whole current dialog but still fires its onComplete.
        if (Input.GetKeyDown(KeyCode.D) && currentDialog != null)
        {
            if (currentDialog.onComplete != null) { 
                currentDialog.onComplete.Invoke();
            }
            currentDialogIndex++;
            startNextDialog();
        }
    }

    public void initDialog() {
        currentDialogIndex = 0;
        initNextDialog();
    }

    public void initNextDialog() {
        currentDialog = null;
        // Past the end of the list, currentDialog stays null, which startNextDialog treats as the
        // end of the run. The next button is hidden in either case.
        if(dialogs.Count > currentDialogIndex) {
            currentDialog = dialogs[currentDialogIndex];
            currentStringIndex = 0;
            charNameText.text = VerticalSys.Localization.Localization.Get(currentDialog.dialogCharacter.dialogCharacter.charNameKey);
            charNameText.color = currentDialog.dialogCharacter.dialogCharacter.charColor;
            characterImage.sprite = currentDialog.getDialogCharSprite();
            dialogText.text = "";
        }
        nextButton.SetActive(false);
    }

    public void startNextDialog(){
        started = true;
        initNextDialog();
        if(currentDialog != null){
            displayCurrentString();
        }
        else // no other dialogs in the list, end of dialog
        {
            started = false;
            dialogOpen.Value = false;
        }
    }

    public void displayCurrentString()
    {
        if(currentDialog != null ) { 
            // When the sequence has no step left, the dialog is complete: its onComplete fires and
            // startNextDialog recurses into the next entry.
            if (currentDialog.dialogTextSequence.hasStep(currentStringIndex)) 
            {
                // The full text is assigned first so the coroutine can measure it; the reveal then
                // works only through maxVisibleCharacters.
                dialogText.text = currentDialog.dialogTextSequence.getLocalizedDialogStep(currentStringIndex);
                nextButton.SetActive(false);
                StartCoroutine(nameof(dialogDisplay));
            }
            else
            {
                if (currentDialog.onComplete != null) { 
                    currentDialog.onComplete.Invoke();
                }
                currentDialogIndex++;
                startNextDialog();
            }
        }
    }

    IEnumerator dialogDisplay()
    {
        textIsDisplayed = false;
        // Forces a mesh rebuild so textInfo.characterCount reflects the text just assigned.
        dialogText.ForceMeshUpdate();

        TMP_TextInfo textInfo = dialogText.textInfo;
        totalVisibleCharacters = textInfo.characterCount;
        visibleCount = 0;
        bool stopTrigger = false;
        // Starting at the interval makes the sound play on the first frame.
        lastAudioTime = audioInterval;

        while (visibleCount < totalVisibleCharacters || stopTrigger)
        {
            // The count is applied before it is increased, so the first frame shows no characters.
            dialogText.maxVisibleCharacters = visibleCount;
            // Each frame reveals ceil(displaySpeed × deltaTime) characters, at least one when
            // displaySpeed is positive. At 0.016 s per frame, speed 30 gives 1 character per frame
            // and speed 120 gives 2.
            visibleCount += Mathf.CeilToInt(displaySpeed * Time.deltaTime);
            lastAudioTime += Time.deltaTime;
            if(lastAudioTime > audioInterval) {
                audioSource.PlayOneShot(audioSource.clip);
                lastAudioTime = 0;
            }
            yield return null;
        }

        // visibleCount may overshoot the character count, which simply shows all the text.
        dialogText.maxVisibleCharacters = visibleCount;
        textIsDisplayed = true;
        nextButton.SetActive(true);

    }

    public void next(){
        if(textIsDisplayed)
        {
            currentStringIndex ++;
            displayCurrentString();
        }
        else
        {
            // During a reveal, a press jumps the counter to the end, so the coroutine exits on its
            // next frame and shows the next button.
            visibleCount = totalVisibleCharacters;
        }
    }

    private void onStartDialog(Object dialogDataList){
        if(started){
            dialogs.AddRange(((DialogDataList)dialogDataList).dialogDataList);
        }else{
            // Otherwise the queue is replaced by a copy, leaving the asset's own list untouched.
            dialogs = new List<DialogData>(((DialogDataList)dialogDataList).dialogDataList);
        }
        GameManager.Instance.dialogOpen.Value = true;
    }
}
