// The example host's part of Unity's editor: the assets that the scripts reference, loaded as Unity loads
// them (fields first, then Awake/OnEnable), with working settings. One shared instance wherever two
// scripts read the same asset.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using VerticalSys;
using VerticalSys.Localization;
using VerticalSys.MenuFlow;

namespace Example
{
    /// <summary>
    /// Everything is built in the constructor; the public fields then hold the managers and loose
    /// assets that GameScene and Host read.
    /// </summary>
    public class GameAssets
    {
        /// <summary>
        /// Resolved once from the running program's base directory, so data files are read from
        /// Assets/Resources beside the executable whatever the current directory is.
        /// </summary>
        public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        public GameManager game;
        public PlayerManager player;
        public RedactionManager redaction;
        public DayTimeManager dayTime;
        public SiteManager sites;
        public SubjectManager subjects;
        public TutorialManager tutorials;
        public WordManager words;
        public ArticleManager articles;
        public AudioManager audio;
        public ContentManager content;
        public CreditsManager credits;
        public CursorManager cursors;
        public DialogManager dialogs;
        public LocalizationManager localization;
        public ReportageManager reportages;

        /// <summary>
        /// Filled by the site loop in the constructor with DailyNews and BuzzFeed; Reportages goes
        /// to commandSite instead.
        /// </summary>
        public List<SiteData> newsSites = new List<SiteData>();
        public SiteData commandSite;
        public MenuTree craftTree, windowTree, newsTree;
        public MenuId craftMain, craftGame, craftResetPopup, windowOpen;
        /// <summary>
        /// Maps each of the three sites, command site included, to its own _Site menu; the same
        /// menus, in the same order, make up newsTree.
        /// </summary>
        public Dictionary<SiteData, MenuId> siteMenus = new Dictionary<SiteData, MenuId>();
        public ContentParams reportageContent;
        public Material titleDefaultMat, titleCollectedMat, scorePosMat, scoreZeroMat, scoreNegMat;
        public List<DialogCharacter> chefs = new List<DialogCharacter>();
        public CursorId selectCursor, verifCursor;
        public AudioMixer mixer;
        public AudioClip mouseDown, mouseUp, dialogBlip;
        public UnityEngine.U2D.SpriteAtlas atlas;
        /// <summary>
        /// One holder per named sound, passed to the AudioManager as a whole.
        /// </summary>
        public List<AudioClipHolder> sounds = new List<AudioClipHolder>();

        /// <summary>
        /// Every asset in this class goes through load under its asset name; fill, when given, is
        /// the callback that sets that asset's fields.
        /// </summary>
        static T load<T>(string name, Action<T> fill = null) where T : ScriptableObject, new() => ScriptableObject.LoadAsset(name, fill);
        static GameEvent evt(string name) => load<GameEvent>(name);
        /// <summary>
        /// Numeric wrappers take an initial value and a clamp range; leaving min and max out keeps
        /// the type's full range, so gameInt("salary") has no practical clamp.
        /// </summary>
        static GameBool gameBool(string name, bool initial = false) => load<GameBool>(name, v => v.initialValue = initial);
        static GameInt gameInt(string name, int initial = 0, int min = int.MinValue, int max = int.MaxValue) =>
            load<GameInt>(name, v => { v.initialValue = initial; v.minClampValue = min; v.maxClampValue = max; });
        static GameFloat gameFloat(string name, float initial = 0, float min = float.MinValue, float max = float.MaxValue) =>
            load<GameFloat>(name, v => { v.initialValue = initial; v.minClampValue = min; v.maxClampValue = max; });
        /// <summary>
        /// Reads the whole file at once and names the asset after the file without extension, so
        /// "Localization.txt" becomes "Localization"; a missing file makes File.ReadAllText throw.
        /// </summary>
        public static TextAsset textFile(string file) => new TextAsset(File.ReadAllText(Path.Combine(resourcesFolder, file))) { name = Path.GetFileNameWithoutExtension(file) };

        /// <summary>
        /// Each counter's asset name is prefixed with the objective's own name, so
        /// todaysObjectiveData_articleCount and currentObjectiveData_articleCount are separate
        /// assets.
        /// </summary>
        static ObjectiveData objectives(string name) => load<ObjectiveData>(name, o =>
        {
            o.articleCount = gameInt(name + "_articleCount");
            o.titleCount = gameInt(name + "_titleCount");
            o.pictureCount = gameInt(name + "_pictureCount");
            o.totalWordCountPerArticle = gameInt(name + "_totalWords");
            o.techWordCountPerArticle = gameInt(name + "_techWords");
            o.buzzWordCountPerArticle = gameInt(name + "_buzzWords");
            o.excluWordCountPerArticle = gameInt(name + "_excluWords");
            o.styleScorePerArticle = gameInt(name + "_style");
            o.minSubjectTemperature = gameInt(name + "_temperature");
        });

        /// <summary>
        /// Same naming scheme as objectives plus four reward-only counters; the prefix keeps
        /// todaysRewardData_articleCount apart from todaysObjectiveData_articleCount.
        /// </summary>
        static RewardData rewards(string name) => load<RewardData>(name, r =>
        {
            r.articleCountReward = gameInt(name + "_articleCount");
            r.titleCountReward = gameInt(name + "_titleCount");
            r.pictureCountReward = gameInt(name + "_pictureCount");
            r.totalWordCountPerArticleReward = gameInt(name + "_totalWords");
            r.techWordCountPerArticleReward = gameInt(name + "_techWords");
            r.buzzWordCountPerArticleReward = gameInt(name + "_buzzWords");
            r.excluWordCountPerArticleReward = gameInt(name + "_excluWords");
            r.styleScorePerArticleReward = gameInt(name + "_style");
            r.minSubjectTemperatureReward = gameInt(name + "_temperature");
            r.wrongWordPenaltyReward = gameInt(name + "_wrongWords");
            r.rubriqueReputReward = gameInt(name + "_rubrique");
            r.titleReputReward = gameInt(name + "_title");
            r.pictureReputReward = gameInt(name + "_picture");
        });

        /// <summary>
        /// Callers pass the four probabilities in tech, buzz, wrong, exclu order, and they are
        /// stored exactly as given.
        /// </summary>
        static CaracteristicsParams carac(string name, float tech, float buzz, float wrong, float exclu) =>
            load<CaracteristicsParams>(name, c => { c.isTechProba = tech; c.isBuzzProba = buzz; c.isWrongProba = wrong; c.isExcluProba = exclu; });

        // Paragraphs and sentences per their ranges; six words a sentence, one to eight letters long.
        static ContentParams contentParams(string name, Vector2 paragraphs, Vector2 sentences, float tech, float buzz, float wrong, float exclu) => load<ContentParams>(name, c =>
        {
            c.topic = name;
            // Paragraph carac gets half the tech and buzz values and zero wrong and exclu:
            // defaultContent's 15, 15, 5, 5 becomes 7.5, 7.5, 0, 0 here.
            c.paragraphParams = load<ParagraphParams>(name + "_paragraphs", p => { p.curveMinMax = paragraphs; p.repartition = AnimationCurve.Linear(0, 0, 1, 1); p.caracteristicsParams = carac(name + "_paragraphCarac", tech / 2, buzz / 2, 0, 0); });
            // Sentences and words both use the full four values, but each in its own carac asset,
            // _sentenceCarac and _wordCarac, holding equal numbers.
            c.sentenceParams = load<SentenceParams>(name + "_sentences", p => { p.curveMinMax = sentences; p.repartition = AnimationCurve.Linear(0, 0, 1, 1); p.caracteristicsParams = carac(name + "_sentenceCarac", tech, buzz, wrong, exclu); });
            c.wordParams = wordParams(name + "_words", carac(name + "_wordCarac", tech, buzz, wrong, exclu));
        });

        /// <summary>
        /// The given carac is stored by reference, so the WordParams and whoever built that carac
        /// share one object.
        /// </summary>
        static WordParams wordParams(string name, CaracteristicsParams carac) =>
            load<WordParams>(name, w => { w.curveMinMax = new Vector2(6, 6); w.repartition = AnimationCurve.Linear(0, 1, 1, 8); w.caracteristicsParams = carac; });

        /// <summary>
        /// The first menu passed becomes the root and is also added to menus with the rest; calling
        /// this with no menus throws on menus[0].
        /// </summary>
        static MenuTree menuTree(string name, params MenuId[] menus) => load<MenuTree>(name, t => { t.root = menus[0]; t.menus.AddRange(menus); });

        /// <summary>
        /// The text sequence is keyed by the dialog key itself with a step offset of 1, so
        /// Dialog_Intro_0 gets two steps under key Dialog_Intro_0; onComplete starts empty so the
        /// constructor can attach persistent listeners afterwards.
        /// </summary>
        DialogData dialog(string key, int steps, DialogCharacterVariable speaker, DialogData.DialogMoodType mood = DialogData.DialogMoodType.Neutral) => load<DialogData>(key, d =>
        {
            d.dialogCharacter = speaker;
            d.dialogTextSequence = load<DialogTextSequenceKeys>(key + "_text", t => { t.dialogKey = key; t.dialogSteps = steps; t.stepOffset = 1; });
            d.dialogMood = mood;
            d.onComplete = new UnityEngine.Events.UnityEvent();
        });

        /// <summary>
        /// Uses the prefabs field, so it may only run once the constructor has created that root;
        /// each holder gets one AudioSource on its own GameObject named after the sound, carrying a
        /// clip of the given length.
        /// </summary>
        AudioClipHolder sound(string name, float length) => load<AudioClipHolder>(name, h =>
        {
            var source = new GameObject(name);
            // Passing false keeps the new object's local transform values instead of preserving
            // its world position while reparenting.
            source.transform.SetParent(prefabs, false);
            source.AddComponent<AudioSource>().clip = new AudioClip { name = name, length = length };
            h.audioSources.Add(source.GetComponent<AudioSource>());
        });

        // Prefabs are assets, not scene objects: they stay under an inactive root that nothing shows.
        public Transform prefabs;

        /// <summary>
        /// Order matters: later blocks read fields set earlier (tutorials before subjects, content
        /// before the sites, dayTime and game before the dialog listeners), and moving a block
        /// above what it reads hands it a null or missing entry.
        /// </summary>
        public GameAssets()
        {
            // Created and deactivated before any sound is made, because sound parents its sources
            // under this root.
            prefabs = new GameObject("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            localization = load<LocalizationManager>("LocalizationManager", l => { l.localizationFile = textFile("Localization.txt"); l.changedLangEvent = evt("changedLangEvent"); });

            game = load<GameManager>("GameManager", g =>
            {
                g.magnifierButtonUIOpen = gameBool("magnifierButtonUIOpen");
                g.magnifierOpen = gameBool("magnifierOpen");
                g.dialogOpen = gameBool("dialogOpen");
                g.tooltipOpen = gameBool("tooltipOpen");
                g.magnifierInitilizedEvent = evt("magnifierInitilizedEvent");
                g.startDialogEvent = evt("startDialogEvent");
                g.gameCompleteEvent = evt("gameCompleteEvent");
                g.gameOverEvent = evt("gameOverEvent");
                g.showTutoEvent = evt("showTutoEvent");
                g.reportageReadyEvent = evt("reportageReadyEvent");
                // Five data files are read now, during construction; if any is absent, textFile
                // throws and no GameAssets is produced.
                g.rubriquesTextFile = textFile("Rubriques.txt");
                g.redactionsTextFile = textFile("Redactions.txt");
                g.subjectsTextFile = textFile("Subjects.txt");
                g.picturesTextFile = textFile("Pictures.txt");
                g.titlesTextFile = textFile("Titles.txt");
            });

            redaction = load<RedactionManager>("RedactionManager", r =>
            {
                r.todaysObjectiveData = objectives("todaysObjectiveData");
                r.todaysRewardData = rewards("todaysRewardData");
                r.titleCount = 1;
                r.pictureCount = 1;
            });

            // One character variable shared by the player manager and every dialog built later in
            // the constructor.
            var chefVariable = load<DialogCharacterVariable>("playerChefDialogCharacterVariable");
            player = load<PlayerManager>("PlayerManager", p =>
            {
                p.playerChefDialogCharacterVariable = chefVariable;
                // Experience runs 0 to 100000 from 0, reputation 0 to 500 from 60, and each Visual
                // copy gets the same settings as its value.
                p.experience = gameFloat("experience", 0, 0, 100000);
                p.reputation = gameFloat("reputation", 60, 0, 500);
                p.experienceVisual = gameFloat("experienceVisual", 0, 0, 100000);
                p.reputationVisual = gameFloat("reputationVisual", 60, 0, 500);
                // Only a lower bound of 0 is given here, so the maximum stays int.MaxValue.
                p.competencePoints = gameInt("competencePoints", 0, 0);
                p.competencePointsUsed = gameInt("competencePointsUsed", 0, 0);
                p.competencePointsVisual = gameInt("competencePointsVisual", 0, 0);
                p.commandPoints = gameInt("commandPoints", 0, 0);
                p.dailyObjectiveFailedCount = gameInt("dailyObjectiveFailedCount", 0, 0);
                p.salary = gameInt("salary");
                p.playerLevelUpXpEvent = evt("playerLevelUpXpEvent");
                p.resetObjectivesEvent = evt("resetObjectivesEvent");
                p.reputIsLowEvent = evt("reputIsLowEvent");
                p.reputIsGameOverEvent = evt("reputIsGameOverEvent");
                p.fakeNewsAlertEvent = evt("fakeNewsAlertEvent");
                p.fakeNewsNoProbEvent = evt("fakeNewsNoProbEvent");
                // Three levels clamped to 0..3, each starting at 0.
                p.previewLevel = gameInt("previewLevel", 0, 0, 3);
                p.magnifierLevel = gameInt("magnifierLevel", 0, 0, 3);
                p.reporterLvl = gameInt("reporterLvl", 0, 0, 3);
                p.currentObjectiveData = objectives("currentObjectiveData");
                p.currentRewardData = rewards("currentRewardData");
                p.currentTotalReward = gameInt("currentTotalReward");
                p.nextLevelReputationIncrease = 50;
                p.previewExtentPerLevel = gameInt("previewExtentPerLevel", 2);
                p.startingPreviewExtent = 1;
                p.startingCommandPoints = 1;
                p.commandPointsPerLevel = gameInt("commandPointsPerLevel", 1);
                // Plain thresholds compared with reputation: warning at 30 and game over at 0;
                // with the clamp minimum also 0, reputation can reach 0 but never go below it.
                p.reputWarningThreshold = 30;
                p.reputGameOver = 0;
            });

            dayTime = load<DayTimeManager>("DayTimeManager", d =>
            {
                d.startNewDayEvent = evt("startNewDayEvent");
                d.dayEndedEvent = evt("dayEndedEvent");
                d.prepareNewDayEvent = evt("prepareNewDayEvent");
                d.newDayAnimationCompleteEvent = evt("newDayAnimationCompleteEvent");
                d.alertEndDaySoonEvent = evt("alertEndDaySoonEvent");
                d.currentDay = gameInt("currentDay");
                d.currentDayTime = gameFloat("currentDayTime");
                // Ten per real second by default, clamped to 0..600.
                d.minutesPerSec = gameFloat("minutesPerSec", 10, 0, 600);
                d.testNewsParams = load<DailyNewsParams>("DailyNewsParams", n => { n.curveMinMax = new Vector2(3, 4); n.subjectsRepartition = AnimationCurve.Linear(0, 0, 1, 1); });
            });

            tutorials = load<TutorialManager>("TutorialManager", t =>
            {
                t.showTuto = gameBool("showTuto");
                t.promptTutorialEvent = evt("promptTutorialEvent");
                // Array order fixes the list indices: Collect 0, GoCraft 1, Command 2;
                // SubjectManager below reads index 1.
                foreach (string tuto in new[] { "Collect", "GoCraft", "Command" })
                {
                    // For GoCraft this gives keys Tuto_GoCraft_Title and Tuto_GoCraft_Text and a
                    // sprite named tuto_gocraft; as a foreach variable, tuto is captured fresh by
                    // each lambda.
                    t.tutorials.Add(load<TutoId>("Tuto_" + tuto, id => { id.titleKey = "Tuto_" + tuto + "_Title"; id.textKey = "Tuto_" + tuto + "_Text"; id.image = new Sprite { name = "tuto_" + tuto.ToLower() }; }));
                }
            });

            subjects = load<SubjectManager>("SubjectManager", s =>
            {
                s.currentSubjectDataChangedEvent = evt("currentSubjectDataChangedEvent");
                s.subjectDataSelectedForCraftEvent = evt("subjectDataSelectedForCraftEvent");
                s.subjectDataSelectedForCommandEvent = evt("subjectDataSelectedForCommandEvent");
                s.wordAddedEvent = evt("wordAddedEvent");
                s.wordUsedEvent = evt("wordUsedEvent");
                s.pictureAddedEvent = evt("pictureAddedEvent");
                s.pictureUsedEvent = evt("pictureUsedEvent");
                s.titleAddedEvent = evt("titleAddedEvent");
                s.titleUsedEvent = evt("titleUsedEvent");
                // Relies on the tutorials block above having filled the list; moving this block
                // first would make index 1 fail.
                s.tutoGoCraft = tutorials.tutorials[1];
            });

            words = load<WordManager>("WordManager", w =>
            {
                // All four probabilities are zero for these fallback word settings.
                w.defaultWordParams = wordParams("defaultWordParams", carac("defaultWordCarac", 0, 0, 0, 0));
                w.realWordsFile = new TextAsset("");
                w.defaultMat = new Material("defaultMat");
                w.techMat = new Material("techMat");
                w.buzzMat = new Material("buzzMat");
                w.excluMat = new Material("excluMat");
                w.wrongMaterial = new Material("wrongMaterial");
                w.collectedMat = new Material("collectedMat");
                w.scorePlusMat = new Material("scorePlusMat");
                w.scoreMinusMat = new Material("scoreMinusMat");
                w.scoreEmptyMat = new Material("scoreEmptyMat");
                w.defaultTextColor = Color.black;
                w.wrongTextColor = new Color(1, 0, 0);
            });

            content = load<ContentManager>("ContentManager", c =>
            {
                // defaultContent has 2 to 3 paragraphs and sentences with probabilities 15, 15, 5,
                // 5; craftEmptyContent has exactly 3 of each with every probability at zero.
                c.defaultContentParams = contentParams("defaultContent", new Vector2(2, 3), new Vector2(2, 3), 15, 15, 5, 5);
                c.craftEmptyContentParams = contentParams("craftEmptyContent", new Vector2(3, 3), new Vector2(3, 3), 0, 0, 0, 0);
            });
            // Held in a field because both reportage assets below point at this one object.
            reportageContent = contentParams("reportageContent", new Vector2(2, 3), new Vector2(2, 3), 20, 10, 0, 40);

            articles = load<ArticleManager>("ArticleManager");

            // Each holder gets a half-second clip; sounds must be filled before the AudioManager
            // line, since AddRange copies the current elements only.
            foreach (string clip in new[] { "CollectItem", "BubblesPop", "Increase" }) sounds.Add(sound(clip, 0.5f));
            mixer = new AudioMixer { name = "Mixer" };
            audio = load<AudioManager>("AudioManager", a => { a.audioMixer = mixer; a.gameAudioClips.AddRange(sounds); });

            credits = load<CreditsManager>("CreditsManager", c => c.creditsFile = textFile("Credits.txt"));
            atlas = new UnityEngine.U2D.SpriteAtlas { name = "CreditsAtlas" };
            atlas.sprites.Add(new Sprite { name = "logo_studio" });

            // Select and verif cursors are kept in fields, while the default one stays local
            // because only CursorManager receives it.
            selectCursor = load<CursorId>("Cursor_Select", c => c.cursorTexture = new Texture2D(32, 32) { name = "cursor_select" });
            verifCursor = load<CursorId>("Cursor_Verif", c => c.cursorTexture = new Texture2D(32, 32) { name = "cursor_verif" });
            var defaultCursor = load<CursorId>("Cursor_Default", c => c.cursorTexture = new Texture2D(32, 32) { name = "cursor_default" });
            cursors = load<CursorManager>("CursorManager", c =>
            {
                c.defaultCursorId = defaultCursor;
                c.selectCursorId = selectCursor;
                c.verifCursorId = verifCursor;
                c.cursorChangedEvent = evt("cursorChangedEvent");
            });

            for (int i = 0; i < 4; i++)
            {
                // The for-loop variable is one variable shared by all iterations, so each lambda
                // captures this per-iteration copy instead of i.
                int index = i;
                chefs.Add(load<DialogCharacter>("Char_Chef_" + i, c =>
                {
                    c.charNameKey = "Char_Chef_" + index;
                    // Red rises 0, 0.2, 0.4, 0.6 across the four chefs while green and blue stay
                    // fixed.
                    c.charColor = new Color(0.2f * index, 0.3f, 0.6f);
                    // Sprites are added in happy, mad, neutral order, so that is their order in
                    // charImage.
                    foreach (string mood in new[] { "happy", "mad", "neutral" }) c.charImage.Add(new Sprite { name = "chef" + index + "_" + mood });
                }));
            }
            var intros = new List<DialogData>();
            var fakeNews = new List<DialogData>();
            var fakeNewsNoProb = new List<DialogData>();
            // Four of each kind, indexed 0 to 3: intros have two steps and a happy mood, fake news
            // alerts are mad, and the no-problem ones keep the Neutral default.
            for (int i = 0; i < 4; i++)
            {
                intros.Add(dialog("Dialog_Intro_" + i, 2, chefVariable, DialogData.DialogMoodType.Happy));
                fakeNews.Add(dialog("Dialog_FakeNews_" + i, 1, chefVariable, DialogData.DialogMoodType.Mad));
                fakeNewsNoProb.Add(dialog("Dialog_FakeNewsNoProb_" + i, 1, chefVariable));
            }
            DialogData firstDay = dialog("Dialog_FirstDay", 1, chefVariable);
            DialogData newDay = dialog("Dialog_NewDay", 1, chefVariable);
            // Both day-opening dialogs raise startNewDayEvent when they finish, which is why
            // dayTime is built before this point.
            firstDay.onComplete.AddPersistentListener(dayTime.startNewDayEvent, "Raise");
            newDay.onComplete.AddPersistentListener(dayTime.startNewDayEvent, "Raise");
            DialogData ok = dialog("Dialog_ObjectivesOk", 1, chefVariable, DialogData.DialogMoodType.Happy);
            DialogData notOk = dialog("Dialog_ObjectivesNotOk", 1, chefVariable, DialogData.DialogMoodType.Mad);
            DialogData fired = dialog("Dialog_Fired", 1, chefVariable, DialogData.DialogMoodType.Mad);
            DialogData reputGameOver = dialog("Dialog_ReputGameOver", 1, chefVariable, DialogData.DialogMoodType.Mad);
            DialogData complete = dialog("Dialog_GameComplete", 1, chefVariable, DialogData.DialogMoodType.Happy);
            // Either objectives verdict leads to dayTime's checkPrepareNewDay, bound by a string
            // name that the compiler does not check, so renaming that method breaks the binding
            // silently.
            ok.onComplete.AddPersistentListener(dayTime, "checkPrepareNewDay");
            notOk.onComplete.AddPersistentListener(dayTime, "checkPrepareNewDay");
            // Both ways of losing end in gameOverEvent, while the completion dialog raises
            // gameCompleteEvent.
            fired.onComplete.AddPersistentListener(game.gameOverEvent, "Raise");
            reputGameOver.onComplete.AddPersistentListener(game.gameOverEvent, "Raise");
            complete.onComplete.AddPersistentListener(game.gameCompleteEvent, "Raise");
            dialogs = load<DialogManager>("DialogManager", d =>
            {
                d.chefDialogCharacters.AddRange(chefs);
                // Each of these lists holds a single dialog; the craft tip dialog is created
                // inline because nothing else references it.
                d.fisrtDayObjectiveDialog = load<DialogDataList>("FirstDayObjectiveDialog", l => l.dialogDataList.Add(firstDay));
                d.newDayObjectiveDialog = load<DialogDataList>("NewDayObjectiveDialog", l => l.dialogDataList.Add(newDay));
                d.craftingTipDialog = load<DialogDataList>("CraftingTipDialog", l => l.dialogDataList.Add(dialog("Dialog_CraftTip", 1, chefVariable)));
                d.introDialogs.AddRange(intros);
                d.endOfDayDialog = dialog("Dialog_EndOfDay", 1, chefVariable);
                d.dailyObjectivesOkDialog = ok;
                d.dailyObjectivesNotOkDialog = notOk;
                d.dailyObjectivesFiredDialog = fired;
                d.reputWarningDialog = dialog("Dialog_ReputWarning", 1, chefVariable, DialogData.DialogMoodType.Mad);
                d.reputaGameOverDialog = reputGameOver;
                d.alertEndOfDaySoonDialog = dialog("Dialog_AlertEndDaySoon", 1, chefVariable);
                d.gameCompleteDialog = complete;
                d.fakeNewsAlertDialogs.AddRange(fakeNews);
                d.fakeNewsNoProbDialogs.AddRange(fakeNewsNoProb);
            });

            reportages = load<ReportageManager>("ReportageManager", r =>
            {
                // Interview has requiredTime 60, reputation level 1 and word evals 1, 2, 3;
                // Investigation has 120, level 3 and 3, 0, 5; both share reportageContent.
                r.availableReportageData.Add(load<ReportageData>("Reportage_Interview", d => { d.requiredTime = 60; d.requiredReputLvl = 1; d.techWordsEval = 1; d.buzzWordsEval = 2; d.excluWordsEval = 3; d.contentParams = reportageContent; }));
                r.availableReportageData.Add(load<ReportageData>("Reportage_Investigation", d => { d.requiredTime = 120; d.requiredReputLvl = 3; d.techWordsEval = 3; d.buzzWordsEval = 0; d.excluWordsEval = 5; d.contentParams = reportageContent; }));
            });

            var newsMenus = new List<MenuId>();
            // Each tuple supplies the asset name, then the values stored as siteTabName and
            // siteUrl.
            foreach (var (name, tab, url) in new[] { ("DailyNews", "Daily News", "www.dailynews.com"), ("BuzzFeed", "Buzz", "www.buzz.net"), ("Reportages", "Reportages", "intranet/reportages") })
            {
                MenuId list = load<MenuId>(name + "_List"), preview = load<MenuId>(name + "_Preview");
                var site = load<SiteData>(name, s =>
                {
                    s.siteName = name;
                    s.siteTabName = tab;
                    s.siteUrl = url;
                    // List is passed first, so it is the root of each site's tree.
                    s.siteTree = menuTree(name + "_Tree", list, preview);
                    // All three sites, Reportages included, share the one default content settings
                    // object.
                    s.contentParams = content.defaultContentParams;
                });
                siteMenus[site] = load<MenuId>(name + "_Site");
                newsMenus.Add(siteMenus[site]);
                // Splitting off Reportages leaves newsSites as DailyNews then BuzzFeed, so
                // startingSite below is DailyNews.
                if (name == "Reportages") commandSite = site; else newsSites.Add(site);
            }
            // Its root is DailyNews_Site, the first menu added in the loop.
            newsTree = menuTree("NewsTree", newsMenus.ToArray());
            sites = load<SiteManager>("SiteManager", s =>
            {
                s.availableSites.AddRange(newsSites);
                s.startingSite = newsSites[0];
                s.browsePreviousEvent = evt("browsePreviousEvent");
                s.resetSitesEvent = evt("resetSitesEvent");
                s.refreshArticlesEvent = evt("refreshArticlesEvent");
                s.siteChangedEvent = evt("siteChangedEvent");
            });

            craftMain = load<MenuId>("Craft_Main");
            craftGame = load<MenuId>("Craft_Game");
            // The popup's parent is Craft_Game, while Craft_Main, passed first below, is
            // CraftTree's root.
            craftResetPopup = load<MenuId>("Craft_ResetPopup", m => m.parent = craftGame);
            craftTree = menuTree("CraftTree", craftMain, craftGame, craftResetPopup);
            windowOpen = load<MenuId>("Window_Open");
            // Window_Closed is passed first, so it is WindowTree's root; only Window_Open is kept
            // in a field.
            windowTree = menuTree("WindowTree", load<MenuId>("Window_Closed"), windowOpen);

            titleDefaultMat = new Material("titleDefaultMat");
            titleCollectedMat = new Material("titleCollectedMat");
            scorePosMat = new Material("scorePosMat");
            scoreZeroMat = new Material("scoreZeroMat");
            scoreNegMat = new Material("scoreNegMat");
            mouseDown = new AudioClip { name = "mouseDown", length = 0.1f };
            mouseUp = new AudioClip { name = "mouseUp", length = 0.1f };
            dialogBlip = new AudioClip { name = "dialogBlip", length = 0.05f };

            // Console output is sent to TextWriter.Null during updateAll, and the saved writer is
            // put back afterwards so later command output reaches standard output again.
            TextWriter output = Console.Out;
            Console.SetOut(TextWriter.Null);
            game.updateAll();
            Console.SetOut(output);
        }
    }
}
