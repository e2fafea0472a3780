/*
 * Drives the article-crafting panel: picking a subject folder, filling the article's word slots
 * one at a time, attaching a title and a picture, then publishing for XP and reputation. When
 * SubjectManager's selection event fires, a new ArticleData and a scratch SubjectFolder are
 * created. Every word, title and picture taken from the current folder moves into the scratch
 * folder, and startNewArticle hands those items back if the article is abandoned. Word slots come
 * from ContentController and are revealed through a sliding preview window that starts at
 * currentPreviewIndex. publishArticle stores the current reward data on the article, applies its
 * XP and reputation totals to the player, and drops the scratch folder so the used items stay
 * consumed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using VerticalSys;
using TMPro;
using VerticalSys.Localization;
using VerticalSys.MenuFlow;

public class CraftPanelController : MonoBehaviour
{
    /// <summary>
    /// Records which list the open window last showed, so refreshWindowContentDisplay can rebuild
    /// that same list.
    /// </summary>
    public enum WindowContentType {
        Subject,
        Title,
        Picture,
    }
    public WindowContentType lastContentType;

    [Header("Refs")]
    public Transform openWindowContentRoot;
    public GameObject subjectFolderPrefab;
    public GameObject titleObjectPrefab;
    public GameObject pictureObjectPrefab;


    public GameObject stylePrefab;
    public LocalizedText titleText;
    public RawImage pictureImage;
    public Button publishButton;
    public Scrollbar scrollbar;
    public RectTransform contentRect;
    public TextMeshProUGUI xpRewardText;
    public Transform pictureResizer;
    public ContentController contentController;
    public GameObject titleSelectedRoot;
    public GameObject titleEmptyRoot;
    public GameObject pictureSelectedRoot;
    public GameObject pictureEmptyRoot;
    public MenuTree craftMenuTree;
    public MenuId craftMainId;
    public MenuId craftGameId;
    public MenuId craftResetPopupId;
    public MenuTree windowOpenTree;
    public MenuId windowOpenId;


    [Header("State")]
    public SubjectFolder currentSubjectFolder;
    /// <summary>
    /// Holds the items taken from currentSubjectFolder for the article in progress; startNewArticle
    /// returns them, and publishArticle nulls this so they are not returned.
    /// </summary>
    public SubjectFolder temporarySubjectFolder;
    public ArticleData currentCraftedArticle;
    /// <summary>
    /// Word slots for the article; their count comes from today's totalWordCountPerArticle.
    /// </summary>
    public ContentData currentContentData;
    public List<WordController> allWords = new List<WordController>();
    /// <summary>
    /// Index in allWords of the next slot to fill; it starts at 0 and rises by one per typed word,
    /// so it equals the number of words typed.
    /// </summary>
    int currentPreviewIndex;
    /// <summary>
    /// Indexing past the end throws, so each typing method checks currentPreviewIndex &lt;
    /// allWords.Count before this is read.
    /// </summary>
    WordController currentPreviewedWordCtrl => allWords[currentPreviewIndex];

    void Start()
    {
        // Registering here and unregistering in OnDestroy keeps the singleton events from calling
        // a destroyed panel.
        SubjectManager.Instance.subjectDataSelectedForCraftEvent.register(selectSubjectFolder);
        LocalizationManager.Instance.changedLangEvent.register(updatePageLayout);
    }

    private void OnDestroy()
    {
        SubjectManager.Instance.subjectDataSelectedForCraftEvent.unregister(selectSubjectFolder);
        LocalizationManager.Instance.changedLangEvent.unregister(updatePageLayout);
    }

    public void refreshWindowContentDisplay()
    {
        // Makes the kept folder's subject current in SubjectManager again before the last-shown
        // list is rebuilt.
        if(currentSubjectFolder != null)
        {
            SubjectManager.Instance.setCurrentSubjectData(currentSubjectFolder.subjectData);
        }
        switch (lastContentType)
        {
            default:
                break;
            case WindowContentType.Subject:
                addSubjectFoldersInOpenWindow();
                break;
            case WindowContentType.Title:
                addTitlesInOpenWindow();
                break;
            case WindowContentType.Picture:
                addPicturesInOpenWindow();
                break;
        }
    }

    public void promptStartNewArticle()
    {
        // currentCraftedArticle is set in selectSubjectFolder and cleared on publish, so a
        // non-null value means an article is in progress; the reset popup is shown instead of
        // discarding it.
        if (currentCraftedArticle == null)
        {
            startNewArticle();
        }
        else
        {
            askDeletionConfirmation();
        }
    }

    public void reset()
    {
        // temporarySubjectFolder is nulled before startNewArticle runs, so that method skips its
        // merge and the items taken for the current article go back to no folder.
        currentSubjectFolder = null;
        temporarySubjectFolder = null;
        lastContentType = WindowContentType.Subject;
        startNewArticle();
    }

    public void startNewArticle()
    {
        currentCraftedArticle = null;
        // Returning the scratch folder's contents undoes everything taken during the abandoned
        // article; this relies on currentSubjectFolder being set whenever a scratch folder exists,
        // and selectSubjectFolder sets the two together.
        if (temporarySubjectFolder != null)
        {
            currentSubjectFolder.addAllWords(temporarySubjectFolder.getAllWords());
            currentSubjectFolder.addAllTitles(temporarySubjectFolder.GetTitles());
            currentSubjectFolder.addAllPictures(temporarySubjectFolder.GetPictures());
        }
        temporarySubjectFolder = null;

        // Publishing stays disabled for the new article until something else enables it.
        publishButton.interactable = false;

        // Per-article objectives, reward data and total are reset before resetObjectivesEvent is
        // raised, so listeners see zeroed values; the subject list and main menu are then shown.
        PlayerManager.Instance.currentObjectiveData.resetArticleObjectives();
        PlayerManager.Instance.currentRewardData.reset();
        PlayerManager.Instance.currentTotalReward.reset();
        PlayerManager.Instance.resetObjectivesEvent.Raise();
        addSubjectFoldersInOpenWindow();
        craftMenuTree.GoTo(craftMainId);
        windowOpenTree.GoTo(windowOpenId);
    }

    void askDeletionConfirmation()
    {
        craftMenuTree.GoTo(craftResetPopupId);
    }

    void clearOpenWindowContentRoot()
    {
        VerticUtils.destroyChildren(openWindowContentRoot, 0);
    }

    public void addSubjectFoldersInOpenWindow()
    {
        clearOpenWindowContentRoot();
        foreach(SubjectFolder sf in SubjectManager.Instance.subjectFolders)
        {
            // Creates one SubjectFolderController per folder in SubjectManager; passing false to
            // SetParent keeps the prefab's local layout under the UI root.
            GameObject folderObj = Instantiate(subjectFolderPrefab);
            folderObj.transform.SetParent(openWindowContentRoot, false);
            SubjectFolderController subjectFolderController = folderObj.GetComponent<SubjectFolderController>();
            subjectFolderController.subjectFolder = sf;
            subjectFolderController.updateSubjectFolderDisplay();
        }
        lastContentType = WindowContentType.Subject;
    }

    public void addTitlesInOpenWindow()
    {
        clearOpenWindowContentRoot();
        
        // Requires currentSubjectFolder to be set; the titles listed are the ones still left in
        // that folder.
        foreach (TitleData titleData in currentSubjectFolder.GetTitles())
        {
            GameObject titleObj = Instantiate(titleObjectPrefab);
            TitleCraftController titleController = titleObj.GetComponent<TitleCraftController>();
            titleController.titleData = titleData;
            // The title id is used as the localization key, and OnLocalize runs right away so the
            // text is filled in before updateLayout is called.
            titleController.titleTextLocalized.key = titleData.titleId;
            titleController.titleTextLocalized.OnLocalize();
            titleController.craftPanelController = this;
            titleController.updateLayout();
            titleObj.transform.SetParent(openWindowContentRoot, false);
        }
        lastContentType = WindowContentType.Title;
    }

    public void setWindowLayoutComponentsEnable(bool b)
    {
        // Switches the root's vertical layout group and content size fitter together.
        openWindowContentRoot.GetComponent<VerticalLayoutGroup>().enabled = b;
        openWindowContentRoot.GetComponent<ContentSizeFitter>().enabled = b;
    }

    public void addPicturesInOpenWindow()
    {
        clearOpenWindowContentRoot();
        // Lists the pictures still left in currentSubjectFolder; each entry shows its picture
        // texture directly.
        foreach (PictureData pic in currentSubjectFolder.GetPictures())
        {
            GameObject pictureObj = Instantiate(pictureObjectPrefab);
            pictureObj.transform.SetParent(openWindowContentRoot, false);
            PictureCraftController pictureController = pictureObj.GetComponent<PictureCraftController>();
            pictureController.pictureData = pic;
            pictureController.pictureImage.texture = pic.imageFile;
            pictureController.craftPanelController = this;
        }
        lastContentType = WindowContentType.Picture;
    }

    public void selectSubjectFolder()
    {
        // Runs from SubjectManager's selection event and takes whichever folder SubjectManager
        // holds as current.
        currentSubjectFolder = SubjectManager.Instance.GetCurrentSubjectFolder();
        temporarySubjectFolder = ScriptableObject.CreateInstance<SubjectFolder>();
        currentCraftedArticle = ScriptableObject.CreateInstance<ArticleData>();
        currentCraftedArticle.subjectData = currentSubjectFolder.subjectData;
        // The number of word slots comes from today's objective totalWordCountPerArticle.
        currentContentData = ContentManager.Instance.generateCraftEmptyContent(RedactionManager.Instance.todaysObjectiveData.totalWordCountPerArticle.Value);

        craftMenuTree.GoTo(craftGameId);

        // resetPageContent calls setTitle(null) and setPicture(null), which write into
        // currentCraftedArticle, so the article must be created above first.
        resetPageContent();
        updatePageLayout();

        // Word types are assigned before contentController.init, so the slots it builds carry
        // those types.
        currentContentData.distributeWordsTypeFromObjectiveData(RedactionManager.Instance.todaysObjectiveData);
        contentController.init(currentContentData);
        allWords = contentController.getAllWords();
        // Every slot is hidden first, and previewCurrentWords then reveals only the first window.
        allWords.ForEach(w => w.gameObject.SetActive(false));

        currentPreviewIndex = 0;

       
        previewCurrentWords();

        // The subject's current temperature becomes the article's minSubjectTemperature objective
        // value.
        PlayerManager.Instance.currentObjectiveData.minSubjectTemperature.Value = currentSubjectFolder.subjectData.currentTemperature;
    }

    void previewCurrentWords()
    {
        // Reveals slots from currentPreviewIndex up to getPreviewExtent() ahead, ignoring indexes
        // past the end, and shows the preview marker only on the slot at currentPreviewIndex. For
        // example, with index 3 and extent 4, slots 3 to 6 become visible with the marker on 3.
        // Slots already passed stay active, because nothing hides them.
        for (int i = currentPreviewIndex; i < currentPreviewIndex + PlayerManager.Instance.getPreviewExtent(); i++)
        {
            if (i < allWords.Count)
            {
                allWords[i].gameObject.SetActive(true);
                allWords[i].previewObject.SetActive(i == currentPreviewIndex);
            }
        }
    }

    void unpreviewCurrentWordController(Material newMaterial)
    {
        // Hides the marker, recolours the slot with its word kind's material and announces it as
        // used. This must run before advanceNextPreviewWords, because currentPreviewedWordCtrl
        // follows the index.
        currentPreviewedWordCtrl.previewObject.SetActive(false);
        currentPreviewedWordCtrl.changeMaterial(newMaterial);
        SubjectManager.Instance.wordUsedEvent.Raise(currentPreviewedWordCtrl);
    }

    void advanceNextPreviewWords()
    {
        currentPreviewIndex += 1;
        previewCurrentWords();
    }

    public void typeCurrentWordAsBasic()
    {
        // Every typing method has the same guards: a folder is selected, at least one word of that
        // kind is left, and a slot is still unfilled.
        if (currentSubjectFolder != null)
        {
            if (currentSubjectFolder.getDefaultWords().Count > 0)
            {
                if (currentPreviewIndex < allWords.Count)
                {
                    // The basic word leaves the folder and enters the scratch folder, so
                    // abandoning the article returns it.
                    WordData p = currentSubjectFolder.removeBasicWord();
                    currentPreviewedWordCtrl.wordData = p;
                    currentContentData.updateWordAtIndex(p, currentPreviewIndex);
                    temporarySubjectFolder.addWord(p);
                    unpreviewCurrentWordController(WordManager.Instance.defaultMat);
                    // Basic words raise only the total count; the other kinds also raise their own
                    // per-kind counter.
                    PlayerManager.Instance.currentObjectiveData.totalWordCountPerArticle.changeValueBy(1);
                    advanceNextPreviewWords();

                    moveScrollbarToCurrentPreview();

                }
            }
        }
    }

    public void typeCurrentWordAsTech()
    {
        if (currentSubjectFolder != null)
        {
            if (currentSubjectFolder.getTechWords().Count > 0)
            {
                if (currentPreviewIndex < allWords.Count)
                {

                    // The slot's word from before the replacement is checked: when its type
                    // already matches the kind being typed, popStyle adds a style point on that
                    // slot.
                    if (currentPreviewedWordCtrl.wordData.isTech)
                    {
                        popStyle();
                    }
                    WordData p = currentSubjectFolder.removeTechWord();
                    currentPreviewedWordCtrl.wordData = p;
                    currentContentData.updateWordAtIndex(p, currentPreviewIndex);
                    temporarySubjectFolder.addWord(p);
                    unpreviewCurrentWordController(WordManager.Instance.techMat);
                    PlayerManager.Instance.currentObjectiveData.totalWordCountPerArticle.changeValueBy(1);
                    PlayerManager.Instance.currentObjectiveData.techWordCountPerArticle.changeValueBy(1);
                    advanceNextPreviewWords();

                    moveScrollbarToCurrentPreview();
                }
            }
        }
    }

    public void typeCurrentWordAsBuzz()
    {
        if (currentSubjectFolder != null)
        {
            if (currentSubjectFolder.getBuzzWords().Count > 0)
            {
                if (currentPreviewIndex < allWords.Count)
                {
                    // The same type match applies here: a slot already holding a buzz word earns a
                    // style point.
                    if (currentPreviewedWordCtrl.wordData.isBuzz)
                    {
                        popStyle();
                    }
                    WordData p = currentSubjectFolder.removeBuzzWord();
                    currentPreviewedWordCtrl.wordData = p;
                    currentContentData.updateWordAtIndex(p, currentPreviewIndex);
                    temporarySubjectFolder.addWord(p);
                    unpreviewCurrentWordController(WordManager.Instance.buzzMat);
                    PlayerManager.Instance.currentObjectiveData.totalWordCountPerArticle.changeValueBy(1);
                    PlayerManager.Instance.currentObjectiveData.buzzWordCountPerArticle.changeValueBy(1);
                    advanceNextPreviewWords();

                    moveScrollbarToCurrentPreview();

                }
            }
        }
    }

    public void typeCurrentWordAsExclu()
    {
        if (currentSubjectFolder != null)
        {
            if (currentSubjectFolder.getExcluWords().Count > 0)
            {
                if (currentPreviewIndex < allWords.Count)
                {
                    // The same type match applies here: a slot already holding an exclu word earns
                    // a style point.
                    if (currentPreviewedWordCtrl.wordData.isExclu)
                    {
                        popStyle();
                    }
                    WordData p = currentSubjectFolder.removeExcluWord();
                    currentPreviewedWordCtrl.wordData = p;
                    currentContentData.updateWordAtIndex(p, currentPreviewIndex);
                    temporarySubjectFolder.addWord(p);
                    unpreviewCurrentWordController(WordManager.Instance.excluMat);
                    PlayerManager.Instance.currentObjectiveData.totalWordCountPerArticle.changeValueBy(1);
                    PlayerManager.Instance.currentObjectiveData.excluWordCountPerArticle.changeValueBy(1);
                    advanceNextPreviewWords();
                    moveScrollbarToCurrentPreview();
                }
            }
        }
    }

    void resetPageContent()
    {
        // Null arguments only clear the display and the article's references; neither folder is
        // touched.
        setTitle(null);
        setPicture(null);
    }

    void updatePageLayout()
    {

        titleText.OnLocalize();
        // Rebuilds the title's layout immediately, so its size reflects the new text in this frame
        // instead of at the next layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(titleText.GetComponent<RectTransform>());
            
        // With DontRequireReceiver, no error is raised if nothing on the resizer handles
        // doUpdateRectTransform.
        pictureResizer.gameObject.SendMessage("doUpdateRectTransform", SendMessageOptions.DontRequireReceiver);

        contentController.doAllUpdateRectTransform();
    }

    public void setTitle(TitleData titleData)
    {
        // A non-null title moves from the current folder into the scratch folder and raises the
        // title count; null only clears the display.
        currentCraftedArticle.titleData = titleData;
        if (titleData == null)
        {
            // "Empty" is used as the localization key for the placeholder text.
            titleText.key = "Empty";
            titleText.OnLocalize();
            titleEmptyRoot.SetActive(true);
        }
        else
        {
            titleText.key = titleData.titleId;
            titleText.OnLocalize();
            titleEmptyRoot.SetActive(false);
            temporarySubjectFolder.addTitle(titleData);
            currentSubjectFolder.removeTitle(titleData);
            SubjectManager.Instance.titleUsedEvent.Raise();
            PlayerManager.Instance.currentObjectiveData.titleCount.changeValueBy(1);
        }
        // Follows the empty root, so the selected view and the empty view always show opposite
        // states.
        titleSelectedRoot.SetActive(!titleEmptyRoot.activeSelf);
        updatePageLayout();
    }

    public void unsetTitle()
    {
        // Reverses setTitle: the title goes back to the current folder, the display clears,
        // titleAddedEvent is raised with null and the count drops by one.
        currentSubjectFolder.addTitle(currentCraftedArticle.titleData);
        temporarySubjectFolder.removeTitle(currentCraftedArticle.titleData);
        setTitle(null);
        SubjectManager.Instance.titleAddedEvent.Raise(null);
        PlayerManager.Instance.currentObjectiveData.titleCount.changeValueBy(-1);
    }


    public void setPicture(PictureData pictureData)
    {
        // Follows the same pattern as setTitle: a non-null picture moves into the scratch folder
        // and raises the picture count.
        currentCraftedArticle.pictureData = pictureData;
        if (pictureData == null)
        {
            pictureImage.texture = null; 
            pictureEmptyRoot.SetActive(true);
        }
        else
        {
            pictureImage.texture = pictureData.imageFile;
            pictureEmptyRoot.SetActive(false);
            temporarySubjectFolder.addPicture(pictureData);
            currentSubjectFolder.removePicture(pictureData);
            SubjectManager.Instance.pictureUsedEvent.Raise();
            PlayerManager.Instance.currentObjectiveData.pictureCount.changeValueBy(1);
        }
        pictureSelectedRoot.SetActive(!pictureEmptyRoot.activeSelf);
        updatePageLayout();
    }



    public void unsetPicture()
    {
        // Reverses setPicture for the picture currently on the article.
        currentSubjectFolder.addPicture(currentCraftedArticle.pictureData);
        temporarySubjectFolder.removePicture(currentCraftedArticle.pictureData);
        setPicture(null);
        SubjectManager.Instance.pictureAddedEvent.Raise(null);
        PlayerManager.Instance.currentObjectiveData.pictureCount.changeValueBy(-1);
    }

    public void popStyle()
    {
        // Adds one style point and spawns the style effect as a child of the slot being filled, so
        // the effect appears on that word.
        PlayerManager.Instance.currentObjectiveData.styleScorePerArticle.changeValueBy(1);

        var o = Instantiate(stylePrefab);
        o.transform.SetParent(currentPreviewedWordCtrl.transform, false);
    }

    public void publishArticle()
    {
        // A new RewardDataValues is filled from currentRewardData and stored on the article;
        // reputation values are computed only after the content data is attached.
        RewardDataValues r  = ScriptableObject.CreateInstance<RewardDataValues>();
        r.setValuesFrom(PlayerManager.Instance.currentRewardData);
        currentCraftedArticle.obtainedRewardDataValues = r;
        currentCraftedArticle.contentData = currentContentData;
        currentCraftedArticle.computeReputRewardValues();
        PlayerManager.Instance.currentObjectiveData.articleCount.changeValueBy(1);
        PlayerManager.Instance.publishedArticles.Add(currentCraftedArticle);
        // The same total XP value is shown through currentTotalReward and added to the player.
        PlayerManager.Instance.currentTotalReward.Value = currentCraftedArticle.obtainedRewardDataValues.getTotalXpRewardValue();
        
        PlayerManager.Instance.addPlayerXp(currentCraftedArticle.obtainedRewardDataValues.getTotalXpRewardValue());
        PlayerManager.Instance.addPlayerReput(currentCraftedArticle.obtainedRewardDataValues.getTotalReputRewardValue());

        
        // With the article null, promptStartNewArticle starts the next article directly; with the
        // scratch folder null, startNewArticle does not return the published items.
        currentCraftedArticle = null;
        temporarySubjectFolder = null;
    }

    public void moveScrollbarToCurrentPreview()
    {
        
        // Always resets the scrollbar to 0, whatever the preview index is.
        scrollbar.value = 0; 
       
    }

}
