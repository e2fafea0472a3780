// The example host's scene: one object per script that the game needs, prefabs included, wired as Unity's
// editor wires them (references, buttons' persistent calls, UnityEvents). It is built inactive and then
// activated, so that every Awake and OnEnable finds its fields filled, as when Unity loads a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;
using VerticalSys.Localization;
using VerticalSys.MenuFlow;

namespace Example
{
    /// <summary>
    /// Everything is built inside the constructor. The instance keeps three things: the root, the
    /// assets it was given, and the two content prefabs that buildContentPrefabs makes for
    /// contentController to read later. The build methods share state through these fields and
    /// through objects they look up by name under root.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// This is the "Canvas" object. The constructor leaves it inactive, and no method in this
        /// class ever calls SetActive(true) on it.
        /// </summary>
        public GameObject root;
        /// <summary>
        /// The assets supply the data objects, events, clips and materials that the components
        /// reference. They also supply the a.prefabs transform, under which every template made by
        /// prefab() is parked.
        /// </summary>
        readonly GameAssets a;

        public GameScene(GameAssets assets)
        {
            a = assets;
            root = new GameObject("Canvas");
            // The root is deactivated before any component is added. Objects created under it are
            // therefore inactive in the hierarchy, so their components wait for Awake and OnEnable
            // until the root is switched on, after build() has filled their fields.
            root.SetActive(false);
            root.AddComponent<Canvas>();
            // The canvas takes the screen size read at construction time. Nothing here updates it
            // if the screen size changes later.
            root.transform.sizeDelta = new Vector2(Screen.width, Screen.height);
            // build() runs last, once the field a and the inactive root both exist, because every
            // helper below parents objects under root or under a.prefabs.
            build();
        }

        // ---- helpers: what the editor does by hand ----

        static GameObject node(string name, Transform parent, float width = 100, float height = 30)
        {
            // Each node gets a default size of 100 by 30 unless the caller passes other sizes.
            // Prefab roots, for example, pass their own.
            var go = new GameObject(name);
            // SetParent is called with worldPositionStays false, so the new node keeps its local
            // placement under the parent instead of being moved to hold a world position.
            go.transform.SetParent(parent, false);
            go.transform.sizeDelta = new Vector2(width, height);
            return go;
        }

        static T add<T>(GameObject go, Action<T> fill = null) where T : Component
        {
            // The fill callback runs on the new component immediately, before the method returns.
            // While the hierarchy is inactive, this is what lets fields be set before the
            // component's Awake.
            T c = go.AddComponent<T>();
            fill?.Invoke(c);
            return c;
        }

        static TextMeshProUGUI text(string name, Transform parent, string value = "", float width = 300)
        {
            // A text node is 300 wide by default and 30 high, which is the default height from
            // node.
            var t = add<TextMeshProUGUI>(node(name, parent, width));
            // The value defaults to an empty string, so text objects that code fills at runtime
            // are created blank.
            t.text = value;
            return t;
        }

        static LocalizedText localized(string name, Transform parent, string key = "")
        {
            // A localized text is a TextMeshProUGUI with a LocalizedText added on the same object.
            // The TMP component comes first so that both sit on one GameObject.
            var t = text(name, parent);
            // The method returns the LocalizedText, not the text component. Callers that need the
            // TextMeshProUGUI (for example the newsroom's plus and minus lists) fetch it with
            // GetComponent.
            return add<LocalizedText>(t.gameObject, l => l.key = key);
        }

        static Button button(string name, Transform parent, UnityEngine.Object target, string method, params object[] args)
        {
            var go = node(name, parent);
            // The Image is added before the Button, so the button's object has a graphic of its
            // own.
            add<Image>(go);
            var b = add<Button>(go);
            // The method is referenced only by its string name, with args passed through as the
            // persistent call's arguments, so the compiler does not check it. A null target leaves
            // the button with no click listener.
            if (target != null) b.onClick.AddPersistentListener(target, method, args);
            return b;
        }

        static ValeurEvalController eval(string name, Transform parent)
        {
            // An eval is a ValeurEvalController on its own 100 by 30 node.
            var v = add<ValeurEvalController>(node(name, parent));
            // It gets five 10 by 10 child marks, named Mark1 to Mark5 and added to marks in that
            // order. Index 0 of marks is therefore Mark1.
            for (int i = 0; i < 5; i++) v.marks.Add(node("Mark" + (i + 1), v.transform, 10, 10));
            return v;
        }

        static ValueControlledColor controlledColor(GameObject go)
        {
            // The gradient runs from pure red at time 0 to pure green at time 1, with one alpha
            // key holding full opacity. Each call builds a new Gradient instance.
            var gradient = new Gradient();
            gradient.SetKeys(new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) }, new[] { new GradientAlphaKey(1, 0) });
            // The target graphic is any Graphic already on the object, and an Image is added only
            // when none is found. For example, the reputation text in buildCommand keeps its
            // TextMeshProUGUI as the graphic, and the career's reputation fill keeps its Image.
            return add<ValueControlledColor>(go, v => { v.graphic = go.GetComponent<Graphic>() ?? add<Image>(go); v.colorGradient = gradient; });
        }

        /// <summary>
        /// Templates hang under a.prefabs, not under root, so activating the canvas does not touch
        /// them. Other code finds them there by name, as buildSites does with "Stabilo".
        /// </summary>
        Transform prefab(string name, float width = 100, float height = 30) => node(name, a.prefabs, width, height).transform;

        // ---- the scene ----

        void build()
        {
            // Children are created in call order, which is also their sibling order under the
            // canvas.
            Transform t = root.transform;
            // The framework, game and cursor runtimes come first, as plain children of the canvas.
            add<SingletonScriptableObjectsRuntime>(node("Framework", t));
            add<GameManagerRuntime>(node("Game", t));
            var cursorRuntime = node("CursorRuntime", t);
            // The cursor runtime gets an AudioSource on its own object, together with the
            // mouse-down and mouse-up clips from the assets.
            add<CursorManagerRuntime>(cursorRuntime, c => { c.audioSource = add<AudioSource>(cursorRuntime); c.mouseDownClip = a.mouseDown; c.mouseUpClip = a.mouseUp; });
            add<DebugController>(node("Debug", t));
            // The clock's text is a child named "Time" under the Clock node.
            var clock = add<ClockController>(node("Clock", t), c => c.clockText = text("Time", c.transform));
            // The EndDay button sits under the clock and calls goToEndOfDay on the day-time asset,
            // not on the clock.
            button("EndDay", clock.transform, a.dayTime, "goToEndOfDay");

            // This one-second tween does not play on its own. It only starts when restarted.
            var newDay = add<DOTweenAnimation>(node("NewDay", t), d => { d.duration = 1; d.autoPlay = false; });
            // When the tween completes, newDayAnimationCompleteEvent is raised. buildNewsroom
            // listens to that event to refresh its stats.
            newDay.onComplete.AddPersistentListener(a.dayTime.newDayAnimationCompleteEvent, "Raise");
            // Each prepareNewDayEvent restarts the tween from the beginning. The new-day chain is
            // therefore: prepareNewDayEvent, then the tween, then newDayAnimationCompleteEvent.
            a.dayTime.prepareNewDayEvent.register(() => newDay.DORestart());

            // The order of these calls matters because later builders look up earlier objects by
            // path. buildMyWork needs "Tabs" from buildSites, and buildObjectives and buildCareer
            // need "Craft/Page/Publish" from buildCraft. buildCraft also reuses the content
            // prefabs that buildSites creates first.
            buildDialog(t);
            buildNewsroom(t);
            buildSites(t);
            buildCraft(t);
            buildObjectives(t);
            buildCareer(t);
            buildRecaps(t);
            buildMyWork(t);
            buildTutorials(t);
            buildTools(t);
            buildMagnifier(t);
            buildCredits(t);
            buildHelpers(t);

            // The game-over and game-complete overlays are created and then hidden at once.
            var gameOver = node("GameOver", t);
            text("Text", gameOver.transform, "GAME OVER");
            gameOver.SetActive(false);
            var gameComplete = node("GameComplete", t);
            text("Text", gameComplete.transform, "GAME COMPLETE");
            gameComplete.SetActive(false);
            // These handlers only ever show the overlays. Nothing in this class hides them again.
            a.game.gameOverEvent.register(() => gameOver.SetActive(true));
            a.game.gameCompleteEvent.register(() => gameComplete.SetActive(true));
        }

        void buildDialog(Transform t)
        {
            // The DialogUI component sits on the outer 800 by 200 node. Its visible parts live in
            // the Panel child, which the dialog-open flag toggles.
            var dialog = node("Dialog", t, 800, 200);
            var panel = node("Panel", dialog.transform, 800, 200);
            var ui = add<DialogUI>(dialog, d =>
            {
                // The display speed is set to 40. How it is applied is up to DialogUI.
                d.displaySpeed = 40;
                d.charNameText = text("Name", panel.transform);
                d.dialogText = text("Text", panel.transform, "", 780);
                d.characterImage = add<Image>(node("Character", panel.transform));
                d.dialogOpen = a.game.dialogOpen;
                // The dialog's AudioSource is added to the same object as DialogUI and preloaded
                // with the blip clip.
                d.audioSource = add<AudioSource>(dialog, s => s.clip = a.dialogBlip);
            });
            // The Next button is created after add returns, because its click target must be the
            // finished DialogUI instance.
            ui.nextButton = button("Next", panel.transform, ui, "next").gameObject;
            // The Bubble node copies bounds from the dialog text. This is why it is made after
            // ui.dialogText has been filled.
            add<CopyTextBounds>(node("Bubble", panel.transform), c => c.refText = ui.dialogText);
            // The panel starts hidden and is shown only through the dialogOpen handler below.
            panel.SetActive(false);
            a.game.dialogOpen.register((bool open) =>
            {
                panel.SetActive(open);
                // When the dialog opens, the panel is shown first, then initDialog runs, then
                // startNextDialog. A false value only hides the panel.
                if (open) { ui.initDialog(); ui.startNextDialog(); }
            });
        }

        void buildNewsroom(Transform t)
        {
            var panel = node("Newsroom", t);
            // Newsroom stats fill valeur1 to valeur5 with the Tech, Buzz, Wrong, Exclu and Style
            // evals, in that order.
            var stats = add<RedactionStatsController>(panel, r =>
            {
                r.resumeText = localized("Resume", panel.transform);
                r.valeur1 = eval("Tech", panel.transform);
                r.valeur2 = eval("Buzz", panel.transform);
                r.valeur3 = eval("Wrong", panel.transform);
                r.valeur4 = eval("Exclu", panel.transform);
                r.valeur5 = eval("Style", panel.transform);
                r.temperatureText = text("Temperature", panel.transform);
            });
            // Two plus texts (Plus1, Plus2) and one minus text (Minus1) are added. The lists hold
            // the TextMeshProUGUI taken from each localized node, not the LocalizedText.
            for (int i = 0; i < 2; i++) stats.rubriquesPlusTexts.Add(localized("Plus" + (i + 1), panel.transform).GetComponent<TextMeshProUGUI>());
            stats.rubriquesMinusTexts.Add(localized("Minus1", panel.transform).GetComponent<TextMeshProUGUI>());
            // The refresh is skipped whenever the newsroom or any of its parents is inactive,
            // including the whole canvas before it is activated.
            a.dayTime.newDayAnimationCompleteEvent.register(() => { if (panel.activeInHierarchy) stats.refresh(); });
        }

        /// <summary>
        /// buildContentPrefabs sets these templates and contentController reads them. Any
        /// contentController call must therefore come after buildContentPrefabs, which buildSites
        /// runs first.
        /// </summary>
        GameObject wordPrefab, contentLinePrefab;

        void buildContentPrefabs()
        {
            // The highlight prefab starts with zero width and a height of 30.
            var stabilo = prefab("Stabilo", 0, 30);
            add<Image>(stabilo.gameObject);
            add<HighlightObject>(stabilo.gameObject);

            var word = prefab("Word");
            var wordController = add<WordController>(word.gameObject, w =>
            {
                w.wordText = add<TextMeshProUGUI>(word.gameObject);
                // Each word's preview child starts hidden.
                w.previewObject = node("Preview", word);
                w.previewObject.SetActive(false);
            });
            // The highlight callback reaches collectWord only through the method name string.
            word.GetComponent<HighlightableElement>().onHighlight.AddPersistentListener(wordController, "collectWord");
            wordPrefab = word.gameObject;

            var line = prefab("Line", 600, 30);
            // Content lines use the Stabilo template as their highlight prefab. Highlights are
            // kept, and each one is placed as the line's first sibling.
            add<HighlightableRect>(line.gameObject, h => { h.stabiloPrefab = (RectTransform)stabilo; h.keepStabilos = true; h.stabiloIsFirstSibling = true; });
            // Lines get 10 units of padding on the left and right and 10 units of spacing. There
            // is no vertical padding.
            add<ContentLineController>(line.gameObject, c => { c.padding = new RectOffset(10, 10, 0, 0); c.spacing = 10; });
            contentLinePrefab = line.gameObject;
        }

        ContentController contentController(string name, Transform parent)
        {
            // A content area is a 620 by 400 node with a ScrollRect. Inside it, a "Words" child
            // has a VerticalLayoutGroup and a ContentSizeFitter.
            var content = node(name, parent, 620, 400);
            var words = node("Words", content.transform, 620, 400);
            add<VerticalLayoutGroup>(words);
            add<ContentSizeFitter>(words);
            add<ScrollRect>(content);
            // The controller resizes both the outer content and the words root. Its prefab
            // references are the components on the shared Line and Word templates, not new copies.
            return add<ContentController>(content, c =>
            {
                c.wordsRoot = words;
                c.contentResizer = content;
                c.wordsRootResizer = words;
                c.contentLinePrefab = contentLinePrefab.GetComponent<ContentLineController>();
                c.wordPrefab = wordPrefab.GetComponent<WordController>();
            });
        }

        GameObject articleItemPrefab(string name, bool withPicture)
        {
            // Each article card template is 300 by 120. Two are made, one with a picture node and
            // one without.
            var item = prefab(name, 300, 120);
            var ui = add<ArticleUIController>(item.gameObject, u =>
            {
                // Without a picture, pictureImage is never assigned, so the card variant decides
                // whether a picture field exists at all.
                if (withPicture) u.pictureImage = add<RawImage>(node("Picture", item));
                u.titleText = text("Title", item);
                // The title text also gets a LocalizedText on the same object. The random text
                // stays a plain TextMeshProUGUI.
                add<LocalizedText>(u.titleText.gameObject);
                u.randomText = text("RandomText", item);
                u.border = add<Image>(node("Border", item));
            });
            // Clicking the whole card calls onClic, by that exact name, on the card's
            // ArticleUIController.
            add<Button>(item.gameObject).onClick.AddPersistentListener(ui, "onClic");
            return item.gameObject;
        }

        void buildSites(Transform t)
        {
            // The shared content templates are built first. The picture highlight below finds
            // "Stabilo" under a.prefabs, and contentController reads wordPrefab and
            // contentLinePrefab.
            buildContentPrefabs();
            var withPicture = articleItemPrefab("ArticleWithPicture", true);
            var noPicture = articleItemPrefab("ArticleNoPicture", false);

            var tabs = node("Tabs", t);
            // Tabs go in news-site order with the command site appended last. The loop below walks
            // the same sequence, so tab order matches site order.
            foreach (SiteData site in a.newsSites.Append(a.commandSite))
                button("Tab_" + site.siteName, tabs.transform, a.sites, "changeSite", site);
            // The Back button raises the sites' browse-previous event. It does not call any site
            // directly.
            button("Back", tabs.transform, a.sites.browsePreviousEvent, "Raise");

            var feed = node("NewsFeed", t, 640, 800);
            var feedController = add<NewsFeedController>(feed, n => n.urlText = text("Url", feed.transform));
            // The feed's MenuController pairs each news-tree menu id with a site panel. Index i of
            // menuIds goes with index i of panels.
            var siteMenu = add<MenuController>(feed, m => m.menuTree = a.newsTree);
            foreach (SiteData site in a.newsSites.Append(a.commandSite))
            {
                var siteObject = node("Site_" + site.siteName, feed.transform, 640, 800);
                // menuIds and panels get one entry each per site, in the same iteration, which
                // keeps the pairing aligned.
                siteMenu.menuIds.Add(a.siteMenus[site]);
                siteMenu.panels.Add(siteObject);
                var list = node("List", siteObject.transform, 640, 800);
                // The article list's browser adds article cards under an "Articles" child of the
                // list.
                var browser = add<ArticleBrowserController>(list, b => b.articlesRoot = node("Articles", list.transform, 640, 800).transform);
                var preview = node("Preview", siteObject.transform, 640, 800);
                var previewController = add<ArticlePreviewController>(preview, p =>
                {
                    var title = node("Title", preview.transform, 600);
                    p.titleController = add<TitleController>(title, c => c.titleText = localized("Text", title.transform));
                    add<Button>(title).onClick.AddPersistentListener(p.titleController, "collectTitle");
                    var picture = node("Picture", preview.transform, 600, 300);
                    // This finds the Stabilo template by name under a.prefabs. It only works
                    // because buildContentPrefabs has already run at the top of buildSites.
                    add<HighlightableRect>(picture, h => { h.stabiloPrefab = (RectTransform)a.prefabs.Find("Stabilo"); h.keepStabilos = true; });
                    p.pictureController = add<PictureController>(picture, c =>
                    {
                        c.pictureRect = picture.transform;
                        c.activeRoot = node("Active", picture.transform, 600, 300).transform;
                        c.aspectRatioFitter = add<AspectRatioFitter>(picture);
                        c.pictureImage = add<RawImage>(node("Image", c.activeRoot));
                        c.pictureBorder = add<Image>(node("Border", c.activeRoot));
                        // The picture controller resizes the whole preview panel, not just the
                        // picture node.
                        c.contentResizer = preview;
                    });
                    add<Button>(picture).onClick.AddPersistentListener(p.pictureController, "collectPicture");
                    p.contentController = contentController("Content", preview.transform);
                });
                // Each site's own menu takes every id in siteTree.menus but only two panels: the
                // list, then the preview. The first menu therefore pairs with the list and the
                // second with the preview.
                var menu = add<MenuController>(siteObject, m => { m.menuTree = site.siteTree; m.menuIds.AddRange(site.siteTree.menus); m.panels.Add(list); m.panels.Add(preview); });
                // ResetMenuTree sits on the site object, next to the site's MenuController.
                add<ResetMenuTree>(siteObject);
                var siteController = add<SiteController>(siteObject, s =>
                {
                    s.siteData = site;
                    // Each site gets the same two shared card templates: one with a picture and
                    // one without.
                    s.articleUIPrefabsWithPic.Add(withPicture);
                    s.articleUIPrefabsNoPic.Add(noPicture);
                    s.articleBrowserCtrl = browser;
                    s.articlePreviewCtrl = previewController;
                    s.titleDefaultMaterial = a.titleDefaultMat;
                    s.titleCollectedMaterial = a.titleCollectedMat;
                });
                // On every change in the site's menu tree, the site switches to preview mode
                // exactly when menus[1] is shown. That is the id paired with the preview panel
                // above.
                site.siteTree.menuChanged += () => siteController.setOnPreview(site.siteTree.isShown(site.siteTree.menus[1]));
                // Every site registers its own handler, and each handler checks the current site.
                // So after a change, only the site that became current refreshes.
                a.sites.siteChangedEvent.register(() => { if (a.sites.currentSite == site) siteController.refreshSite(); });
                // Only the command site's list also receives the command UI. The news sites' lists
                // hold articles only.
                if (site == a.commandSite) buildCommand(list.transform);
            }
            // This is registered after all the per-site handlers. On a site change, the news tree
            // moves to the menu id that a.siteMenus maps to the new current site.
            a.sites.siteChangedEvent.register(() => a.newsTree.GoTo(a.siteMenus[a.sites.currentSite]));
            // Any change in the current day time raises refreshArticlesEvent.
            a.dayTime.currentDayTime.register(() => a.sites.refreshArticlesEvent.Raise());
        }

        GameObject folderPrefab(string name, VerticalSys.GameEvent selectedEvent)
        {
            // Each call makes its own folder template, so the command folder and the craft folder
            // are separate objects with different selection events.
            var folder = prefab(name, 300, 40);
            var controller = add<SubjectFolderController>(folder.gameObject, f =>
            {
                f.subjectText = localized("Subject", folder);
                f.rubriqueImage = add<Image>(node("Rubrique", folder));
                f.contentText = text("Content", folder);
                // The event passed in decides what choosing this folder means: selecting a subject
                // for a command or for crafting.
                f.subjectDataSelectedEvent = selectedEvent;
            });
            // Clicking the folder calls selectSubjectFolder on its controller.
            add<Button>(folder.gameObject).onClick.AddPersistentListener(controller, "selectSubjectFolder");
            return folder.gameObject;
        }

        void buildCommand(Transform parent)
        {
            var command = node("Command", parent, 640, 400);
            var reportage = prefab("Reportage", 600, 60);
            // The reportage template is a 600 by 60 row. Its reputation text doubles as a
            // colour-controlled graphic through controlledColor.
            var reportageController = add<ReportageObjectController>(reportage.gameObject, r =>
            {
                r.titleText = text("Title", reportage);
                r.timeRequiredText = text("Time", reportage);
                r.reputationRequiredText = text("Reputation", reportage);
                r.reputControlledColor = controlledColor(r.reputationRequiredText.gameObject);
                r.techWordsEval = eval("TechEval", reportage);
                r.buzzWordsEval = eval("BuzzEval", reportage);
                r.excluWordsEval = eval("ExcluEval", reportage);
                r.waitingObject = node("Waiting", reportage);
                r.lockedObject = node("Locked", reportage);
                // The background Image goes on the row itself and the fill Image goes on a child,
                // so the row has two separate graphics.
                r.bgImage = add<Image>(reportage.gameObject);
                r.fillImage = add<Image>(node("Fill", reportage));
            });
            // The Command button is made after add returns, because it targets the finished
            // controller. It is stored on the controller as commandButton.
            reportageController.commandButton = button("Command", reportage, reportageController, "prepareCommand");
            var gradient = new Gradient();
            // The background gradient runs from a pale blue at 0 to a deeper blue at 1, fully
            // opaque. It is passed to the command controller as bgObjectColor.
            gradient.SetKeys(new[] { new GradientColorKey(new Color(0.9f, 0.9f, 1), 0), new GradientColorKey(new Color(0.6f, 0.6f, 0.9f), 1) }, new[] { new GradientAlphaKey(1, 0) });
            var folders = node("Folders", command.transform, 640, 200);
            var folder = folderPrefab("CommandFolder", a.subjects.subjectDataSelectedForCommandEvent);
            // Choosing a command folder hides the Folders panel by calling SetActive with false.
            folder.GetComponent<Button>().onClick.AddPersistentListener(folders, "SetActive", false);
            add<CommandController>(command, c =>
            {
                c.reportageControllerPrefab = reportageController;
                c.reportagesRoot = node("Reportages", command.transform, 640, 200).transform;
                c.commandPointsText = text("CommandPoints", command.transform);
                // Subject folders for a command open inside the Folders node that the Command
                // button shows.
                c.openWindowContentRoot = folders.transform;
                c.subjectFolderPrefab = folder;
                c.bgObjectColor = gradient;
            });
            // The Command button carries two persistent calls: prepareCommand and showing the
            // Folders panel. The folder-selection panel therefore opens when a reportage is
            // commanded and closes when a subject is picked.
            reportageController.commandButton.onClick.AddPersistentListener(folders, "SetActive", true);
        }

        void buildCraft(Transform t)
        {
            var craft = node("Craft", t, 700, 900);
            var titlePrefab = prefab("CraftTitle", 300, 30);
            // The crafting title template clicks through to selectThisCraftTitle, and the picture
            // template to selectThisCraftPicture. Each is wired to its own controller.
            var titleCraft = add<TitleCraftController>(titlePrefab.gameObject, c => c.titleTextLocalized = localized("Text", titlePrefab));
            add<Button>(titlePrefab.gameObject).onClick.AddPersistentListener(titleCraft, "selectThisCraftTitle");
            var picturePrefab = prefab("CraftPicture", 100, 100);
            var pictureCraft = add<PictureCraftController>(picturePrefab.gameObject, c => c.pictureImage = add<RawImage>(picturePrefab.gameObject));
            add<Button>(picturePrefab.gameObject).onClick.AddPersistentListener(pictureCraft, "selectThisCraftPicture");
            var style = prefab("Style", 20, 20);
            add<Image>(style.gameObject);

            var main = node("Main", craft.transform);
            var page = node("Page", craft.transform, 700, 800);
            var popup = node("ResetPopup", page.transform);
            var window = node("Window", craft.transform, 300, 600);
            var folders = node("Content", window.transform, 300, 600);
            add<VerticalLayoutGroup>(folders);
            add<ContentSizeFitter>(folders);
            // The craft menu pairs craftMain with Main, craftGame with Page and craftResetPopup
            // with ResetPopup, index for index.
            add<MenuController>(craft, m => { m.menuTree = a.craftTree; m.menuIds.AddRange(new[] { a.craftMain, a.craftGame, a.craftResetPopup }); m.panels.AddRange(new[] { main, page, popup }); });
            // A second menu on a separate window tree opens the folder list under Window. It has a
            // single id and a single panel.
            add<MenuController>(window, m => { m.menuTree = a.windowTree; m.menuIds.Add(a.windowOpen); m.panels.Add(folders); });
            add<ResetMenuTree>(craft);

            var titleRoot = node("Title", page.transform, 600);
            var pictureRoot = node("Picture", page.transform, 600, 300);
            var panel = add<CraftPanelController>(craft, c =>
            {
                c.openWindowContentRoot = folders.transform;
                // The craft folder template is made here with the craft selection event. It is
                // independent of the command folder made in buildCommand.
                c.subjectFolderPrefab = folderPrefab("CraftFolder", a.subjects.subjectDataSelectedForCraftEvent);
                c.titleObjectPrefab = titlePrefab.gameObject;
                c.pictureObjectPrefab = picturePrefab.gameObject;
                c.stylePrefab = style.gameObject;
                // The title text starts with the localization key "Empty" until a title is
                // selected.
                c.titleText = localized("Text", titleRoot.transform, "Empty");
                c.titleSelectedRoot = node("Selected", titleRoot.transform);
                c.titleEmptyRoot = node("Empty", titleRoot.transform);
                c.pictureImage = add<RawImage>(node("Image", pictureRoot.transform));
                c.pictureSelectedRoot = node("Selected", pictureRoot.transform);
                c.pictureEmptyRoot = node("Empty", pictureRoot.transform);
                c.pictureResizer = pictureRoot.transform;
                // The scrollbar and content rect both refer to the Page node, so the page is what
                // scrolls.
                c.scrollbar = add<Scrollbar>(node("Scrollbar", page.transform));
                c.contentRect = page.transform;
                c.xpRewardText = text("XpReward", page.transform);
                c.contentController = contentController("Content", page.transform);
                // The craft controller gets the same tree and ids as the two MenuControllers
                // above, so it can switch the views itself.
                c.craftMenuTree = a.craftTree;
                c.craftMainId = a.craftMain;
                c.craftGameId = a.craftGame;
                c.craftResetPopupId = a.craftResetPopup;
                c.windowOpenTree = a.windowTree;
                c.windowOpenId = a.windowOpen;
            });
            // Both New and NewArticle only prompt. The article actually restarts when Confirm is
            // clicked in the reset popup.
            button("New", main.transform, panel, "promptStartNewArticle");
            button("NewArticle", page.transform, panel, "promptStartNewArticle");
            button("Confirm", popup.transform, panel, "startNewArticle");
            button("Folders", window.transform, panel, "addSubjectFoldersInOpenWindow");
            button("Titles", window.transform, panel, "addTitlesInOpenWindow");
            button("Pictures", window.transform, panel, "addPicturesInOpenWindow");
            button("UnsetTitle", titleRoot.transform, panel, "unsetTitle");
            button("UnsetPicture", pictureRoot.transform, panel, "unsetPicture");
            // Each tuple gives a button name, the panel method it calls, and its keyboard key: A
            // for basic, T for tech, Z for buzz, E for exclu.
            foreach (var (name, method, key) in new[] { ("TypeBasic", "typeCurrentWordAsBasic", KeyCode.A), ("TypeTech", "typeCurrentWordAsTech", KeyCode.T),
                                                        ("TypeBuzz", "typeCurrentWordAsBuzz", KeyCode.Z), ("TypeExclu", "typeCurrentWordAsExclu", KeyCode.E) })
            {
                var b = button(name, page.transform, panel, method);
                // Each typing button gets a KeyboardButton bound to itself, with a "Key" child
                // text for the key label.
                add<KeyboardButton>(b.gameObject, k => { k.button = b; k.key = key; k.keyText = text("Key", b.transform); });
            }
            // The Publish button must keep the name "Publish" directly under Page. buildObjectives
            // and buildCareer find it by the path Craft/Page/Publish.
            panel.publishButton = button("Publish", page.transform, panel, "publishArticle");
            // The tip button calls the dialog asset's method by its exact name, with the spelling
            // as written.
            button("Tip", page.transform, a.dialogs, "startCraftingtTipDialog");
            // Each prepareNewDayEvent resets the craft panel.
            a.dayTime.prepareNewDayEvent.register(panel.reset);
        }

        /// <summary>
        /// The two selectors pick one matching value from each of the four data objects. For the
        /// Titles line, for example, the line reads titleCount from today's and the current
        /// objective data, and titleCountReward from today's and the current reward data.
        /// </summary>
        ObjectiveUILineController objectiveLine(string name, Transform parent, Func<ObjectiveData, GameInt> objective, Func<RewardData, GameInt> reward)
        {
            var line = node(name, parent);
            return add<ObjectiveUILineController>(line, l =>
            {
                l.rootActive = line;
                l.checkMark = add<Image>(node("Check", line.transform));
                l.currentObjectiveText = text("Current", line.transform);
                l.todaysObjectiveText = text("Today", line.transform);
                l.pointsText = text("Points", line.transform);
                l.todaysObjectiveValue = objective(a.redaction.todaysObjectiveData);
                l.currentObjectiveValue = objective(a.player.currentObjectiveData);
                l.todayRewardValue = reward(a.redaction.todaysRewardData);
                l.currentRewardValue = reward(a.player.currentRewardData);
                // Both UnityEvents are created fresh here, so later code can attach persistent
                // calls to them, as buildObjectives does for the Words line.
                l.onComplete = new UnityEngine.Events.UnityEvent();
                l.onUncomplete = new UnityEngine.Events.UnityEvent();
            });
        }

        void buildObjectives(Transform t)
        {
            var panel = node("Objectives", t);
            var ui = add<ObjectiveUIController>(panel);
            // Seven objective lines are added in display order: Titles, Pictures, Words,
            // TechWords, BuzzWords, ExcluWords, Temperature. The bonus line is kept separate.
            ui.objectiveLineCtrls.Add(objectiveLine("Titles", panel.transform, o => o.titleCount, r => r.titleCountReward));
            ui.objectiveLineCtrls.Add(objectiveLine("Pictures", panel.transform, o => o.pictureCount, r => r.pictureCountReward));
            // The Words line is kept in a variable because its completion also drives the Publish
            // button.
            var wordsLine = objectiveLine("Words", panel.transform, o => o.totalWordCountPerArticle, r => r.totalWordCountPerArticleReward);
            ui.objectiveLineCtrls.Add(wordsLine);
            ui.objectiveLineCtrls.Add(objectiveLine("TechWords", panel.transform, o => o.techWordCountPerArticle, r => r.techWordCountPerArticleReward));
            ui.objectiveLineCtrls.Add(objectiveLine("BuzzWords", panel.transform, o => o.buzzWordCountPerArticle, r => r.buzzWordCountPerArticleReward));
            ui.objectiveLineCtrls.Add(objectiveLine("ExcluWords", panel.transform, o => o.excluWordCountPerArticle, r => r.excluWordCountPerArticleReward));
            ui.objectiveLineCtrls.Add(objectiveLine("Temperature", panel.transform, o => o.minSubjectTemperature, r => r.minSubjectTemperatureReward));
            var bonus = node("Bonus", panel.transform);
            // The bonus line tracks the style score only. It has no today's-objective text or
            // value.
            ui.bonusLineCtrl = add<BonusUILineController>(bonus, b =>
            {
                b.rootActive = bonus;
                b.currentObjectiveText = text("Current", bonus.transform);
                b.pointsText = text("Points", bonus.transform);
                b.currentObjectiveValue = a.player.currentObjectiveData.styleScorePerArticle;
                b.todayRewardValue = a.redaction.todaysRewardData.styleScorePerArticleReward;
                b.currentRewardValue = a.player.currentRewardData.styleScorePerArticleReward;
            });
            // The objectives are refreshed on each startNewDayEvent.
            a.dayTime.startNewDayEvent.register(ui.refreshObjectives);
            // With the parameter: after the lines' own reset, which they register without it.
            a.player.resetObjectivesEvent.register((UnityEngine.Object _) => ui.refreshObjectives());
            // This lookup depends on buildCraft having already created Craft/Page/Publish. It
            // breaks if any of those nodes is renamed or moved.
            var publish = root.transform.Find("Craft").Find("Page").Find("Publish").GetComponent<Button>();
            // Completing the Words objective makes Publish interactable, and losing it makes
            // Publish non-interactable again, through the property setter's name.
            wordsLine.onComplete.AddPersistentListener(publish, "set_interactable", true);
            wordsLine.onUncomplete.AddPersistentListener(publish, "set_interactable", false);
        }

        GainBubblesController bubbles(string name, Transform parent, GameFloat value, Transform target)
        {
            var go = node(name, parent);
            // The local function makes one 10 by 10 bubble template with an Image and a
            // BubbleController, named from the controller's name. For example, "XpBubbles" yields
            // XpBubblesBubblePositive and XpBubblesBubbleNegative.
            GameObject bubble(string prefabName)
            {
                var p = prefab(prefabName, 10, 10);
                add<Image>(p.gameObject);
                add<BubbleController>(p.gameObject);
                return p.gameObject;
            }
            return add<GainBubblesController>(go, g =>
            {
                g.bubblePrefabPositive = bubble(name + "BubblePositive");
                g.bubblePrefabNegative = bubble(name + "BubbleNegative");
                // Positive and negative bubbles take their materials from the words asset's
                // score-plus and score-minus materials.
                g.positiveMat = a.words.scorePlusMat;
                g.negativeMat = a.words.scoreMinusMat;
                g.rootBubbles = node("Bubbles", go.transform).transform;
                g.gainText = text("Gain", go.transform);
                // Bubbles fly towards the target transform given by the caller. Both career bubble
                // controllers pass the available-points text.
                g.targetPosition = target;
                // Each bubble controller follows a game float. Here the caller passes experience
                // or reputation.
                g.influencedVal = value;
                g.valuePerBubble = 10;
                g.maxBubbleCount = 10;
                g.burstRange = new Vector2(20, 60);
                g.burstSpeed = 0.3f;
                g.burstMaxDelay = 0.2f;
                g.flyMaxDelay = 0.3f;
                g.flySpeed = 0.6f;
            });
        }

        CompetenceObjectController competence(string name, Transform parent, GameInt level, string upgrade)
        {
            var go = node(name, parent);
            return add<CompetenceObjectController>(go, c =>
            {
                // The Upgrade button calls the given method name directly on the player asset. Its
                // label is a "Text" child of the button.
                c.upgradeButton = button("Upgrade", go.transform, a.player, upgrade);
                c.upgradeText = text("Text", c.upgradeButton.transform);
                // The competence level shown is the player value passed by the caller, for example
                // magnifierLevel for the Magnifier entry.
                c.competenceLevel = level;
            });
        }

        void buildCareer(Transform t)
        {
            var career = node("Career", t);
            var ct = career.transform;
            var compPoint = prefab("CompetencePoint", 10, 10);
            add<Image>(compPoint.gameObject);
            // The available-points text is created before the controller, because both bubble
            // controllers use its transform as their flight target.
            var available = text("AvailableComp", ct);
            var careerController = add<PlayerCareerController>(career, c =>
            {
                c.xpAmountTexts.Add(text("XpAmount", ct));
                c.reputAmountTexts.Add(text("ReputAmount", ct));
                c.xpGainBubblesController = bubbles("XpBubbles", ct, a.player.experience, available.transform);
                c.reputGainBubblesController = bubbles("ReputBubbles", ct, a.player.reputation, available.transform);
                c.competencePointPrefab = compPoint.gameObject;
                c.competencePointPopRoot = node("CompetencePoints", ct).transform;
                c.xpFillImage = add<Image>(node("XpFill", ct));
                c.reputFillImage = add<Image>(node("ReputFill", ct));
                c.reputControlledColor = controlledColor(c.reputFillImage.gameObject);
                c.xpLvlText = text("XpLevel", ct);
                c.reputLvlText = text("ReputLevel", ct);
                c.xpRank = text("XpRank", ct);
                c.xpRankNext = text("XpRankNext", ct);
                c.reputRank = text("ReputRank", ct);
                c.reputRankNext = text("ReputRankNext", ct);
                c.articleCountText = text("ArticleCount", ct);
                c.playerName1 = text("PlayerName1", ct);
                c.playerName2 = text("PlayerName2", ct);
                c.availableCompText = available;
                // The three competences each pair a player level with the upgrade method named as
                // written: Magnifier, Preview and Reporter, in that order.
                c.competenceObjectControllers.Add(competence("Magnifier", ct, a.player.magnifierLevel, "upgradeMgnifierLvl"));
                c.competenceObjectControllers.Add(competence("Preview", ct, a.player.previewLevel, "upgradePreviewLvl"));
                c.competenceObjectControllers.Add(competence("Reporter", ct, a.player.reporterLvl, "upgradeReporterLvl"));
                c.barAnimSpeed = 1;
                c.barDelay = 0.5f;
                c.compPointSpeed = 0.5f;
            });
            // Each competence's Upgrade button also calls checkRefresh on the career controller.
            // It can only be wired after the controller and its list exist.
            foreach (var comp in careerController.competenceObjectControllers)
                comp.upgradeButton.onClick.AddPersistentListener(careerController, "checkRefresh");
            // The career view refreshes when any of the three visual values changes: experience,
            // reputation or competence points.
            a.player.experienceVisual.register(careerController.refresh);
            a.player.reputationVisual.register(careerController.refresh);
            a.player.competencePointsVisual.register(careerController.refresh);
            // The available-points text is also written directly from the competence-points visual
            // value, as a whole number.
            a.player.competencePointsVisual.register(() => available.text = a.player.competencePointsVisual.Value.ToString());
            // The reputation amount text gets a GradientTextColor that shares the same Gradient
            // object used by the career's reputation colour control, and it reads the reputation
            // value.
            add<GradientTextColor>(careerController.reputAmountTexts[0].gameObject, g =>
            {
                g.text = careerController.reputAmountTexts[0];
                g.colorGradient = careerController.reputControlledColor.colorGradient;
                g.floatVariable = a.player.reputation;
            });
            // On each reputation change, the text colour is evaluated again through the
            // GradientTextColor found on that text.
            a.player.reputation.register(() => careerController.reputAmountTexts[0].GetComponent<GradientTextColor>().evaluate());
            var publish = root.transform.Find("Craft").Find("Page").Find("Publish").GetComponent<Button>();
            // Publishing also calls checkRefresh on the career, as a second persistent call on the
            // Publish button.
            publish.onClick.AddPersistentListener(careerController, "checkRefresh");
        }

        void buildRecaps(Transform t)
        {
            var recap = node("Recap", t);
            var rt = recap.transform;
            // The full recap has the same kinds of fields as the career view, filled with its own
            // fresh texts and images under Recap.
            add<RecapScoreUI>(recap, r =>
            {
                r.xpFillImage = add<Image>(node("XpFill", rt));
                r.reputFillImage = add<Image>(node("ReputFill", rt));
                r.reputControlledColor = controlledColor(r.reputFillImage.gameObject);
                r.xpLvlText = text("XpLevel", rt);
                r.reputLvlText = text("ReputLevel", rt);
                r.xpRank = text("XpRank", rt);
                r.xpRankNext = text("XpRankNext", rt);
                r.reputRank = text("ReputRank", rt);
                r.reputRankNext = text("ReputRankNext", rt);
                r.xpAmountTexts.Add(text("XpAmount", rt));
                r.reputAmountTexts.Add(text("ReputAmount", rt));
            });
            // The simple recap gets its own colour control on its own node. It shows only the XP
            // and reputation ranks.
            var simple = add<RecapScoreUISimple>(node("Simple", rt), r =>
            {
                r.reputControlledColor = controlledColor(r.gameObject);
                r.xpRank = text("XpRank", r.transform);
                r.reputRank = text("ReputRank", r.transform);
            });
            var salary = text("Salary", rt);
            // The recap starts hidden. The day-end handler shows it, and the new-day handler hides
            // it again.
            recap.SetActive(false);
            // The salary text shows the integer passed with each salary change.
            a.player.salary.register((int value) => salary.text = value.ToString());
            a.dayTime.dayEndedEvent.register(() =>
            {
                // At day end the salary is computed first. Only then is the recap shown and the
                // simple recap refreshed.
                a.player.computeSalary();
                recap.SetActive(true);
                simple.refresh();
            });
            a.dayTime.prepareNewDayEvent.register(() => recap.SetActive(false));
        }

        void buildMyWork(Transform t)
        {
            var myWork = node("MyWork", t);
            var mt = myWork.transform;
            var some = node("SomeArticles", mt);
            var st = some.transform;
            var opinion = node("Opinion", st);
            var ot = opinion.transform;
            // The opinion block sits inside SomeArticles. It is hidden and shown along with the
            // articles view, not on its own.
            var opinionController = add<OpinionController>(opinion, o =>
            {
                o.titleOpinionText = text("TitleOpinion", ot);
                o.titleRewardText = text("TitleReward", ot);
                o.pictureOpinionText = text("PictureOpinion", ot);
                o.pictureRewardText = text("PictureReward", ot);
                o.rubriqueOpinionText = text("RubriqueOpinion", ot);
                o.rubriqueRewardText = text("RubriqueReward", ot);
                o.wrongWordOpinionText = text("WrongWordOpinion", ot);
                o.wrongWordRewardText = text("WrongWordReward", ot);
                o.totalRewardText = text("TotalReward", ot);
                // The opinion scores pick one of three materials: positive, zero or negative.
                o.scorePosMat = a.scorePosMat;
                o.scoreZeroMat = a.scoreZeroMat;
                o.scoreNegMat = a.scoreNegMat;
            });
            var controller = add<MyWorkController>(myWork, m =>
            {
                // NoArticle and SomeArticles are sibling views under MyWork. The controller
                // switches between them.
                m.noArticleObject = node("NoArticle", mt);
                m.someArticlesObject = some;
                m.articleCount = text("Count", st);
                m.articleTitle = localized("Title", st);
                m.articleImage = add<RawImage>(node("Image", st));
                m.articleContent = text("Content", st, "", 600);
                m.opinionController = opinionController;
            });
            // Next and Previous are made after the controller exists, because they target it.
            controller.nextButton = button("Next", st, controller, "showNextArticle");
            controller.previousButton = button("Previous", st, controller, "showPreviousArticle");
            // Three reveal steps are created in order: title, picture, opinion. Their list index
            // matches that order.
            foreach (string step in new[] { "RevealTitle", "RevealPicture", "RevealOpinion" })
            {
                // Each reveal step is a half-second tween that does not play on its own, and each
                // reports its completion to onSequenceStepComplete.
                var anim = add<DOTweenAnimation>(node(step, st), d => { d.duration = 0.5f; d.autoPlay = false; });
                anim.onComplete.AddPersistentListener(controller, "onSequenceStepComplete");
                controller.revealSequenceAnim.Add(anim);
            }
            // The transition tween lasts 0.3 seconds and calls onComplete on the controller when
            // it finishes.
            controller.transitionAnim = add<DOTweenAnimation>(node("Transition", mt), d => { d.duration = 0.3f; d.autoPlay = false; });
            controller.transitionAnim.onComplete.AddPersistentListener(controller, "onComplete");
            // Skip calls completeRevealSequence to finish the reveal at once.
            button("Skip", st, controller, "completeRevealSequence");
            // Close hides MyWork by calling SetActive with false. The opener below uses true.
            button("Close", mt, myWork, "SetActive", false);
            myWork.SetActive(false);
            // The opener is placed under the sites' Tabs node, which must already exist.
            // buildSites runs before this in build().
            button("Open_MyWork", root.transform.Find("Tabs"), myWork, "SetActive", true);
        }

        void buildTutorials(Transform t)
        {
            // Each tutorial page holds a Page root with a localized title, a localized text and an
            // Image.
            TutoPageController page(string name, Transform parent)
            {
                var go = node(name, parent);
                return add<TutoPageController>(go, p =>
                {
                    p.root = node("Page", go.transform);
                    p.titleText = localized("Title", p.root.transform);
                    p.contentText = localized("Text", p.root.transform);
                    p.image = add<Image>(node("Image", p.root.transform));
                });
            }
            var popup = page("TutoPopup", t);
            // The popup's inner root starts hidden. Show and Hide on the popup toggle it.
            popup.root.SetActive(false);
            button("Close", popup.root.transform, popup, "Hide");
            // The prompt event passes a plain Object. The cast requires it to be a TutoId, since a
            // direct cast throws for any other type. The content is set before the popup is shown.
            a.tutorials.promptTutorialEvent.register((UnityEngine.Object tuto) => { popup.setContent((TutoId)tuto); popup.Show(); });

            var help = node("Help", t);
            var helpController = add<HelpPagesController>(help, h =>
            {
                // The help view reuses the page builder for its single TutoPage and adds an index
                // text.
                h.tutoPageCtrl = page("TutoPage", help.transform);
                h.indexText = text("Index", help.transform);
            });
            helpController.previousButton = button("Previous", help.transform, helpController, "previousPage");
            helpController.nextButton = button("Next", help.transform, helpController, "nextPage");

            var pages = node("Pages", t);
            var pagesController = add<PagesController>(pages, p =>
            {
                p.indexText = text("Index", pages.transform);
                // Three placeholder pages are created as text objects reading "Page 1" to "Page
                // 3", added to the list in that order.
                for (int i = 1; i <= 3; i++) p.pages.Add(text("Page" + i, pages.transform, "Page " + i).gameObject);
            });
            pagesController.previousButton = button("Previous", pages.transform, pagesController, "previousPage");
            pagesController.nextButton = button("Next", pages.transform, pagesController, "nextPage");
        }

        void buildTools(Transform t)
        {
            var tools = node("Tools", t);
            // Because the group allows switching off, every tool toggle can be off at the same
            // time.
            var group = add<ToggleGroup>(tools, g => g.allowSwitchOff = true);
            foreach (CursorId id in new[] { a.selectCursor, a.verifCursor })
            {
                // The names come from the cursor id's name. An id named Cursor_X yields Tool_X
                // here and Visual_X below. A name without "Cursor_" is used unchanged for both.
                var tool = node(id.name.Replace("Cursor_", "Tool_"), tools.transform);
                // Each tool toggle joins the shared group.
                var toggle = add<Toggle>(tool, g => g.group = group);
                var ui = add<CursorControllerUI>(tool, c => { c.id = id; c.toggle = toggle; c.selected = add<Image>(node("Selected", tool.transform)); });
                // Any change to the toggle's value calls selectThisTool on that tool's UI.
                toggle.onValueChanged.AddPersistentListener(ui, "selectThisTool");
                var visual = node(id.name.Replace("Cursor_", "Visual_"), tools.transform);
                // Each cursor id also gets a separate visual with its own Active child, beside the
                // tool.
                add<CursorController>(visual, c => { c.id = id; c.activeRoot = node("Active", visual.transform); });
            }
            var hover = node("Hover", tools.transform);
            // The Hover node switches to the verification cursor on enter.
            add<CursorChanger>(hover, c => c.cursorOnEnter = a.verifCursor);
        }

        void buildMagnifier(Transform t)
        {
            // The magnifier's capture area covers the screen size read at build time.
            var area = node("MagnifierArea", t, Screen.width, Screen.height);
            var buttonToggle = add<Toggle>(node("MagnifierButton", t));
            // The two toggles write their values into the game's magnifier button and magnifier
            // open flags through the set_Value setter.
            buttonToggle.onValueChanged.AddPersistentListener(a.game.magnifierButtonUIOpen, "set_Value");
            var openToggle = add<Toggle>(node("MagnifierOpen", t));
            openToggle.onValueChanged.AddPersistentListener(a.game.magnifierOpen, "set_Value");
            var magnifier = node("Magnifier", area.transform, 200, 200);
            var active = node("Active", magnifier.transform, 200, 200);
            // The magnifier node gets a CircleCollider2D beside its controller.
            add<CircleCollider2D>(magnifier);
            var controller = add<MagnifierController>(magnifier, m =>
            {
                m.captureRect = magnifier.transform;
                // The capture canvas field gets a CanvasScaler added to the area.
                m.captureCanvas = add<CanvasScaler>(area);
                m.result = add<RawImage>(node("Result", active.transform, 200, 200));
                // The off-screen border is set to 10 by 10.
                m.offScreenBorder = new Vector2(10, 10);
                m.activeRoot = active;
            });
            var simple = add<MagnifierSimpleController>(node("MagnifierSimple", t), m => m.activeRoot = node("Active", m.transform));
            var stencilMaster = node("StencilMaster", active.transform, 50, 50);
            // The stencil master gets a one-second tween that does not play on its own.
            add<DOTweenAnimation>(stencilMaster, d => { d.duration = 1; d.autoPlay = false; });
            add<MagnifierStencilController>(active, s => { s.stencilMasterObject = stencilMaster; s.stencilsRoot = node("Stencils", area.transform).transform; });
            // Both magnifier controllers check their state together whenever either game flag
            // changes.
            Action check = () => { controller.checkMagnifierActive(); simple.checkMagnifierActive(); };
            a.game.magnifierButtonUIOpen.register(check);
            a.game.magnifierOpen.register(check);
            // The full magnifier's Active child and the simple magnifier's Active root both start
            // hidden.
            active.SetActive(false);
            simple.activeRoot.SetActive(false);
        }

        void buildCredits(Transform t)
        {
            var credits = node("Credits", t);
            GameObject line(string name, bool localizedLine, bool image)
            {
                var p = prefab(name, 300, 30);
                // A line gets either an Image or a TextMeshProUGUI, never both. The localized flag
                // adds a LocalizedText only on the text variant used for titles.
                if (image) add<Image>(p.gameObject);
                else add<TextMeshProUGUI>(p.gameObject);
                if (localizedLine) add<LocalizedText>(p.gameObject);
                add<CreditLineController>(p.gameObject);
                return p.gameObject;
            }
            var controller = add<CreditsController>(credits, c =>
            {
                // Types and prefabs are parallel lists: "title" goes with a localized text line,
                // "text" with a plain text line, and "logo" with an image line.
                c.types.AddRange(new[] { "title", "text", "logo" });
                c.creditLinePrefabs.AddRange(new[] { line("CreditTitle", true, false), line("CreditText", false, false), line("CreditLogo", false, true) });
                // The credits source file comes from the credits asset, and the atlas from the
                // scene assets.
                c.creditsFile = a.credits.creditsFile;
                c.creditsRoot = node("Lines", credits.transform).transform;
                c.atlas = a.atlas;
            });
            // Clear calls clearCredits on the credits controller.
            button("Clear", credits.transform, controller, "clearCredits");
        }

        void buildHelpers(Transform t)
        {
            var main = node("Main", t);
            // The main ScrollRect starts at a horizontal normalized position of 0.5, which is
            // halfway along. The speed is set to 5.
            add<MainController>(main, m => { m.mainScrollRect = add<ScrollRect>(main, s => s.horizontalNormalizedPosition = 0.5f); m.speed = 5; });
            // The mouse follower is offset 5 units right and 5 down.
            add<FollowMousePosition>(node("MouseFollower", t, 10, 10), f => f.offset = new Vector2(5, -5));
            var groups = node("Groups", t);
            var slave = add<CanvasGroup>(node("Slave", groups.transform));
            add<CanvasGroup>(groups);
            // The CanvasGroupController sits on Groups, which has its own CanvasGroup, and it
            // lists the child Slave group as its only slave.
            add<CanvasGroupController>(groups, g => g.slaveGroups.Add(slave));
            var mask = node("Mask", t);
            add<Image>(mask);
            // The mask object gets an Image and a MaskPlateformDependent.
            add<MaskPlateformDependent>(mask);
            var volume = node("Volume", t);
            // The volume helper drives the mixer's exposed parameter named "MasterVolume", with a
            // multiplier of 1.
            add<AudioMixerHelper>(volume, v => { v.audioMixer = a.mixer; v.exposedParam = "MasterVolume"; v.multiplier = 1; });
        }
    }
}
