// The scenes, built in code as the Unity scenes would hold them: each builder makes the scene's
// objects with the game's own components and sets the fields that the Inspector would set. Art is
// a blank placeholder. Prefabs are made with Engine.MakePrefab.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Ties each Navigation.LEVEL value to a scene name and builder; FortuneWheel gets only the
    /// objects every scene shares, and its lambda drops the Buttons that Common returns.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene((int)Navigation.LEVEL.HOME, "Home", Home);
        Engine.RegisterScene((int)Navigation.LEVEL.GAMEPLAY, "GamePlay", GamePlay);
        Engine.RegisterScene((int)Navigation.LEVEL.STAT, "Stat", Stat);
        Engine.RegisterScene((int)Navigation.LEVEL.LANGUAGE, "Language", Language);
        Engine.RegisterScene((int)Navigation.LEVEL.MORE, "More", More);
        Engine.RegisterScene((int)Navigation.LEVEL.PURCHASE, "Purchase", Purchase);
        Engine.RegisterScene((int)Navigation.LEVEL.FORTUNEWHEEL, "FortuneWheel", () => Common());
    }

    // ---- helpers ----

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so the object keeps its local position, rotation and scale
        // under the new parent.
        if (parent != null) go.transform.SetParent(parent, false);
        // Activation is set after parenting; an inactive object also hides everything later made
        // beneath it.
        go.SetActive(active);
        return go;
    }

    static Text MakeText(string name, Transform parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image MakeImage(string name, Transform parent, bool active = true)
    {
        var image = Make(name, parent, active).AddComponent<Image>();
        // Each image gets its own new Sprite named after its object.
        image.sprite = new Sprite(name);
        return image;
    }

    static GameObject MakeButton(string name, Transform parent, Action onClick, bool active = true)
    {
        var image = MakeImage(name, parent, active);
        // A button is a placeholder image whose Button calls onClick when clicked.
        image.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
        return image.gameObject;
    }

    static ParticleSystem MakeParticles(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<ParticleSystem>();
    }

    static SpriteRenderer MakeSprite(string name, Transform parent, float x = 0, float y = 0)
    {
        var sr = Make(name, parent).AddComponent<SpriteRenderer>();
        sr.sprite = new Sprite(name);
        sr.transform.localPosition = new Vector3(x, y, 0);
        return sr;
    }

    /// <summary>Sets a private [SerializeField] field, as the Inspector does.</summary>
    static void Set(object component, string field, object value)
    {
        // Looks up public and non-public instance fields on the component's runtime type; GetField
        // returns null for a misspelt name, and the SetValue call then throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }

    // ---- what every scene holds ----

    static Buttons Common()
    {
        var camera = Make("Main Camera");
        // The camera sits at z -10, in front of the sprites, which MakeSprite places at z 0.
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        var navigation = Make("Navigation").AddComponent<Navigation>();
        navigation.loadingPanel = MakeImage("LoadingPanel", navigation.transform);
        // The loading panel starts opaque black.
        navigation.loadingPanel.color = new Color(0, 0, 0, 1);
        Make("Loading", navigation.loadingPanel.transform).AddComponent<Loading>();

        var buttons = Make("Buttons").AddComponent<Buttons>();
        // Makes one button for each public instance method that Buttons itself declares, each
        // named after the method it calls; CreateDelegate throws unless every such method takes no
        // parameters and returns void.
        foreach (var method in typeof(Buttons).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            MakeButton(method.Name, buttons.transform, (Action)Delegate.CreateDelegate(typeof(Action), buttons, method));

        Popups();

        var sound = Make("SoundManager").AddComponent<SoundManager>();
        // Each sound gets its own AudioSource on a child named for it.
        Func<string, AudioSource> source = name => Make(name, sound.transform).AddComponent<AudioSource>();
        sound.bgSound = source("BgSound");
        sound.button = new[] { source("Button0"), source("Button1"), source("Button2"), source("Button3") };
        sound.ruby = source("Ruby");
        sound.gameOver = source("GameOver");
        sound.freeze = source("Freeze");
        sound.bounce = source("Bounce");
        sound.celebrate = source("Celebrate");
        sound.notEnoughRuby = source("NotEnoughRuby");
        sound.soundOnSprite = new Sprite("SoundOn");
        sound.soundOffSprite = new Sprite("SoundOff");

        // The ToggleSound button is found by name, so this needs Buttons to declare a public
        // ToggleSound method; without it Find returns null and this line throws.
        Make("ContextMenu").AddComponent<ContextMenu>().UISound = buttons.transform.Find("ToggleSound").GetComponent<Image>();
        // Returned so that scene builders can wire their own buttons to Buttons' methods.
        return buttons;
    }

    static void Popups()
    {
        var notify = Make("Notification").AddComponent<Notification>();
        // The popup canvas starts inactive, hiding the whole popup, progress bar included, until
        // it is activated.
        notify.canvas = Make("PopUpCanvas", notify.transform, false);
        notify.NotificationPanel = notify.canvas.AddComponent<Image>();
        // The notification panel starts fully transparent.
        notify.NotificationPanel.color = new Color(0, 0, 0, 0);
        notify.UIParentPopUp = Make("PopUp", notify.canvas.transform);
        var popUp = notify.UIParentPopUp.transform;
        notify.UIPopUpTitle = MakeText("PopUpTitle", popUp);
        notify.UIPopUpDescription = MakeText("PopUpDescription", popUp);
        // Each of the six popup images starts inactive; RevivalImage carries a Revival whose full
        // image is its timer child.
        notify.UIRateImage = MakeImage("RateImage", popUp, false).gameObject;
        notify.UIRevivalImage = MakeImage("RevivalImage", popUp, false).gameObject;
        notify.UIRevivalImage.AddComponent<Revival>().full = MakeImage("RevivalTimer", notify.UIRevivalImage.transform);
        notify.UISuccessImage = MakeImage("SuccessImage", popUp, false).gameObject;
        notify.UIErrorImage = MakeImage("ErrorImage", popUp, false).gameObject;
        notify.UIWowImage = MakeImage("WowImage", popUp, false).gameObject;
        notify.UIPAUSEImage = MakeImage("PauseImage", popUp, false).gameObject;
        // Yes and Ok both call Submit and No calls ClosePopUp; buttonTexts keeps the same order,
        // so buttonTexts[i] is the label on buttons[i].
        notify.buttons = new[] { MakeButton("Yes", popUp, notify.Submit), MakeButton("No", popUp, notify.ClosePopUp), MakeButton("Ok", popUp, notify.Submit) };
        notify.buttonTexts = new[] { MakeText("Label", notify.buttons[0].transform), MakeText("Label", notify.buttons[1].transform), MakeText("Label", notify.buttons[2].transform) };
        // The progress bar starts inactive under the canvas, with its loading image as a child.
        notify.UIParentProgressBar = Make("ProgressBar", notify.canvas.transform, false);
        notify.UIProgressBarPanel = notify.UIParentProgressBar.AddComponent<Image>();
        notify.UIProgressBarLoading = MakeImage("ProgressBarLoading", notify.UIParentProgressBar.transform).gameObject;
    }

    // ---- 0 Home ----

    static void Home()
    {
        // Home keeps the shared Buttons so that it can wire the Facebook and character offers to
        // its methods.
        var buttons = Common();
        KeptServices();

        var score = Make("ScoreManager").AddComponent<ScoreManager>();
        score.UiGameOverTxt = MakeText("LastScoreLabel", score.transform, "Score");
        score.UIGameOverScore = MakeText("LastScore", score.transform);
        score.UiGameOverHighTxt = MakeText("BestScoreLabel", score.transform, "Best");
        score.UIGameOverHighScore = MakeText("BestScore", score.transform);
        // StartUpScoreManager sits on the same object as the game-over score texts.
        score.gameObject.AddComponent<StartUpScoreManager>();

        var best = Make("ScoresStartPage").AddComponent<ScoresStartPage>();
        // One particle system, held in a one-element array.
        best.bestScoreParticles = new[] { MakeParticles("BestScoreParticles", best.transform) };
        best.bestScoreBadgeImage = MakeImage("BestScoreBadge", best.transform);
        // The badge's image, object and RectTransform all refer to the same object.
        best.bestScoreBadgeGO = best.bestScoreBadgeImage.gameObject;
        best.bestScoreBadgeRect = best.bestScoreBadgeGO.GetComponent<RectTransform>();
        best.bestScoreText = MakeText("BestScoreRibbon", best.transform, "New best score!").gameObject;

        var incentive = Make("IncentiveService").AddComponent<IncentiveService>();
        var offers = incentive.transform;
        // The watch-ad offer is an image without a Button, unlike the free offer, which calls
        // DoCelebration.
        incentive.watchAdButton = MakeImage("WatchAdOffer", offers).gameObject;
        incentive.freeOfferButton = MakeButton("FreeOffer", offers, incentive.DoCelebration);
        incentive.success = MakeImage("Success25", offers).gameObject;
        incentive.success80 = MakeImage("Success80", offers).gameObject;
        // The Facebook options start inactive, and the like, share and invite buttons beneath them
        // are hidden with them.
        incentive.fbOption = Make("FacebookOptions", offers, false);
        incentive.likeButton = MakeButton("FacebookLikeOffer", incentive.fbOption.transform, buttons.Like);
        incentive.shareButton = MakeButton("FacebookShareOffer", incentive.fbOption.transform, buttons.ShareOnFacebook);
        incentive.inviteButton = MakeButton("FacebookInviteOffer", incentive.fbOption.transform, buttons.Invite);
        // The character offer starts inactive and, when clicked, calls Buttons.UnloackCharacter.
        incentive.characterOfferButton = MakeButton("CharacterOffer", offers, buttons.UnloackCharacter, false);
        incentive.characterUnlockCelebrationButton = MakeImage("CharacterUnlocked", offers, false).gameObject;
        // The unlocked character's image is a child of the inactive celebration image, so it shows
        // only with it.
        incentive.itemImage = MakeImage("UnlockedCharacterImage", incentive.characterUnlockCelebrationButton.transform);
        incentive.starParticle = MakeParticles("StarParticles", offers);
        incentive.starParticleForCharacter = MakeParticles("CharacterStarParticles", offers);
        incentive.gameObject.AddComponent<FBEventReceiver>();

        var more = Make("MoreMenuManager").AddComponent<MoreMenuManager>();
        more.moreItem = Make("MoreItems", more.transform);
        more.moreItems = new[] { MakeImage("MoreItem1", more.moreItem.transform).gameObject, MakeImage("MoreItem2", more.moreItem.transform).gameObject, MakeImage("MoreItem3", more.moreItem.transform).gameObject };
        // The lambdas read more.moreMenuItemHideButton when clicked, so the show button can use
        // the hide button that is made after it; showing activates the items and the hide button,
        // then starts ZoomIn by name.
        more.moreMenuItemShowButton = MakeButton("MoreMenuShow", more.transform, () =>
        {
            more.moreItem.SetActive(true);
            more.moreMenuItemHideButton.SetActive(true);
            more.StartCoroutine("ZoomIn");
        });
        more.moreMenuItemHideButton = MakeButton("MoreMenuHide", more.transform, () =>
        {
            // Hiding deactivates only the hide button; the items stay active for the ZoomOut
            // coroutine.
            more.moreMenuItemHideButton.SetActive(false);
            more.StartCoroutine("ZoomOut");
        });

        var slider = Make("MoreMenuSlider").AddComponent<MoreMenuSlider>();
        slider.moreMenuHolder = Make("MoreMenuHolder", slider.transform).GetComponent<RectTransform>();
        // The slide-out menu starts 1000 units left of its anchor, behind a fully transparent
        // black layer.
        slider.moreMenuHolder.anchoredPosition = new Vector2(-1000, 0);
        slider.blackLayerImage = MakeImage("BlackLayer", slider.transform);
        slider.blackLayerImage.color = new Color(0, 0, 0, 0);
        slider.blackLayerGO = slider.blackLayerImage.gameObject;
        slider.facebookLikeGO = MakeButton("FacebookLike", slider.moreMenuHolder, slider.FacebookLike);

        var resume = Make("ResumeButtonManager").AddComponent<ResumeButtonManager>();
        // The resume button is the manager's only child and calls its Resume.
        resume.resume = MakeButton("ResumeRun", resume.transform, resume.Resume);

        var featured = Make("FeaturedAdUi");
        var featuredImage = Make("FeaturedAd", featured.transform).AddComponent<RawImage>();
        // FeaturedAdUi shows its ad through the RawImage on its FeaturedAd child.
        featured.AddComponent<FeaturedAdUi>().image = featuredImage;
    }

    /// <summary>The object that the scripts keep across scenes; a later copy removes itself.</summary>
    static void KeptServices()
    {
        // Every service is a component of this one object.
        var services = Make("Services");
        var purchase = services.AddComponent<PurchaseManager>();
        purchase.selectedSprite = new Sprite("Selected");
        purchase.deselectedSprite = new Sprite("Deselected");
        // Three character prefabs; index 0 is the one owned from the start.
        purchase.itemPrefabs = new[] { Character("Drummer"), Character("Rocker"), Character("Jazzer") };
        IStore.SetOwnedFromStart(purchase.itemPrefabs[0].name);
        // The loop starts at 1, so every character but the first costs 100 coins, matching the
        // "100" that every Price text shows, the first's included.
        for (int i = 1; i < purchase.itemPrefabs.Length; i++) IStore.SetCoinPrice(purchase.itemPrefabs[i].name, 100);
        services.AddComponent<AdExpert>();
        services.AddComponent<SocialService>();
        services.AddComponent<AchievementService>();
        // HouseAd's buildId is set through Set, as the Inspector would set it.
        Set(services.AddComponent<HouseAd>(), "buildId", IStoreIDS.BUILD_ID);
        services.AddComponent<Permission>();
        services.AddComponent<SceneReporter>();
        services.AddComponent<FPSHandler>();
    }

    static GameObject Character(string id)
    {
        // The character's image has no parent and becomes a prefab, with a Button that selects the
        // character through PlayerInfo.Select.
        var item = MakeImage(id, null);
        var info = item.gameObject.AddComponent<PlayerInfo>();
        item.gameObject.AddComponent<Button>().onClick.AddListener(info.Select);
        info.bg = MakeImage("BG", item.transform);
        info.characterImage = MakeImage("CharacterImage", item.transform);
        info.price = MakeText("Price", item.transform, "100").gameObject;
        info.locker = MakeImage("Locker", item.transform).gameObject;
        // The ball effect is a separate prefab made from a sprite named after the character, e.g.
        // "DrummerEffect".
        info.ballEffect = Engine.MakePrefab(MakeSprite(id + "Effect", null).gameObject);
        // Returns the prefab, so PurchaseManager holds prefabs and not scene objects.
        return Engine.MakePrefab(item.gameObject);
    }

    // ---- 1 GamePlay ----

    static void GamePlay()
    {
        Common();
        // Camera.main is the camera that Common has just made.
        Camera.main.gameObject.AddComponent<CameraShake>();
        Make("Manage").AddComponent<Manage>();
        var score = Make("ScoreManager").AddComponent<ScoreManager>();
        score.UIGamePlayScore = MakeText("Score", score.transform, "0");
        Make("DifficultyManager").AddComponent<DifficultyManager>();

        var bank = Make("ColorBank").AddComponent<ColorBank>();
        // Five tile colours; each blip colour is its tile colour halfway to white, so (0.91, 0.3,
        // 0.24) gives (0.955, 0.65, 0.62).
        bank.colors = new[] { new Color(0.91f, 0.3f, 0.24f), new Color(0.2f, 0.6f, 0.86f), new Color(0.18f, 0.8f, 0.44f), new Color(0.95f, 0.77f, 0.06f), new Color(0.61f, 0.35f, 0.71f) };
        bank.blipColors = new Color[5];
        for (int i = 0; i < 5; i++) bank.blipColors[i] = Color.Lerp(bank.colors[i], Color.white, 0.5f);
        bank.bonusSprite = new Sprite("Bonus");
        bank.buttonSprite = new Sprite("Tile");

        var colors = Make("ColorManager").AddComponent<ColorManager>();
        // Top, middle and bottom images in that order; index 2 becomes the bottom colour line's
        // image below.
        colors.img = new[] { MakeImage("TopColor", colors.transform), MakeImage("MiddleColor", colors.transform), MakeImage("BottomColor", colors.transform) };

        var holder = Make("ReferenceHolder").AddComponent<ReferenceHolder>();
        // rows starts empty and View fills it; totalRow stays empty here.
        holder.rows = new List<GameObject>();
        holder.totalRow = new List<ColumnId>();
        var rowManagers = new List<RowManager>();
        // Two views of ten rows each: View1 at y 0 with Row0 to Row9, and View2 at
        // TilesManager.offset with Row10 to Row19; holder.rows and rowScript both hold the twenty
        // rows in that order, so index i in one matches index i in the other.
        var views = new[] { View("View1", 0, 0, holder, rowManagers), View("View2", TilesManager.offset, 10, holder, rowManagers) };
        // Each view refers to the other.
        views[0].otherview = views[1].gameObject;
        views[1].otherview = views[0].gameObject;
        holder.rowScript = rowManagers.ToArray();
        colors.view1 = views[0].gameObject;
        colors.view2 = views[1].gameObject;
        // The down image hangs 3 units below View1's origin and moves with it.
        var down = MakeSprite("DownImage", views[0].transform, 0, -3);
        down.gameObject.AddComponent<DownImgController>();

        Make("ScreenManager").AddComponent<ScreenManager>();

        var bonus = MakeSprite("BonusRing", null).gameObject.AddComponent<BonusManager>();
        bonus.bonus2 = MakeSprite("BonusRing2", null).gameObject;
        // img[0] is the ring's own renderer and img[1] the second ring's.
        bonus.img = new[] { bonus.GetComponent<SpriteRenderer>(), bonus.bonus2.GetComponent<SpriteRenderer>() };

        var hits = Make("HitManager").AddComponent<HitManager>();
        // Hit effects and sticks are parented under their managers' own objects.
        hits.parent = hits.gameObject;
        var hit = MakeSprite("HitEffect", null);
        hit.gameObject.AddComponent<HitEffect>().spRand = hit;
        // The hit prefab's HitEffect renders through the prefab's own SpriteRenderer.
        hits.prefab = Engine.MakePrefab(hit.gameObject);

        var sticks = Make("AnimationManager").AddComponent<AnimationManager>();
        sticks.parent = sticks.gameObject;
        sticks.prefab1 = Stick("StickRight");
        sticks.prefab2 = Stick("StickLeft");

        var tutorial = Make("Tutorial").AddComponent<Tutorial>();
        tutorial.spRenderer = MakeSprite("TutorialHand", tutorial.transform);
        tutorial.tutorialHand = tutorial.spRenderer.gameObject;
        tutorial.sp = new[] { new Sprite("HandUp"), new Sprite("HandDown") };
        tutorial.tutorial = MakeText("TutorialText", tutorial.transform, "Tap the tile of the border's colour").gameObject;
        tutorial.progressbarUI = MakeImage("Progressbar", tutorial.transform).gameObject;
        // The tutorial holds the same score Text as the ScoreManager.
        tutorial.scoreText = score.UIGamePlayScore;
        tutorial.tutorialChunk = new[] { 3, 4, 5, 6 };

        Make("Background").AddComponent<BackGroundManager>();
        var bottom = Make("BottomColorController").AddComponent<BottomColorController>();
        // The bottom colour line sits 3.5 units below the world origin.
        bottom.transform.position = new Vector3(0, -3.5f, 0);
        // It shares ColorManager's bottom image, so both colour the same Image.
        bottom.bottom = colors.img[2];

        var changer = Make("ColorChangeControler").AddComponent<ColorChangeControler>();
        changer.parent = changer.gameObject;
        var storm = MakeText("StormText", null, "Colour change!");
        storm.gameObject.AddComponent<StormText>().text = storm;
        // The colour-change text becomes a prefab whose StormText holds its own Text.
        changer.prefab = Engine.MakePrefab(storm.gameObject);

        Make("FPSDisplay").AddComponent<FPSDisplay>();
    }

    static GameObject Stick(string name)
    {
        var stick = MakeSprite(name, null).gameObject.AddComponent<StickManager>();
        stick.animator = stick.gameObject.AddComponent<Animator>();
        return Engine.MakePrefab(stick.gameObject);
    }

    /// <summary>A view of ten rows, 2.5 apart, TilesManager.offset tall; its first row is on screen.</summary>
    static TilesManager View(string name, float y, int firstRow, ReferenceHolder holder, List<RowManager> rowManagers)
    {
        // Rows sit at local y 4 + 2.5 i: 4 for the first and 26.5 for the tenth, so a view's rows
        // span 22.5 units.
        var view = Make(name).AddComponent<TilesManager>();
        view.transform.position = new Vector3(0, y, 0);
        for (int i = 0; i < 10; i++)
        {
            var row = Make("Row" + (firstRow + i), view.transform);
            row.transform.localPosition = new Vector3(0, 4 + 2.5f * i, 0);
            var border = row.AddComponent<BorderColorManager>();
            border.spLeft = Side("Left", row.transform, -1.4f);
            border.spRight = Side("Right", row.transform, 1.4f);
            var cache = row.AddComponent<RowCache>();
            // SetReference runs once both sides exist under the row, and before RowManager is
            // added.
            cache.SetReference();
            var manager = row.AddComponent<RowManager>();
            manager.rowCache = cache;
            manager.borderColorManager = border;
            // rows and rowManagers grow together, keeping one index per row.
            holder.rows.Add(row);
            rowManagers.Add(manager);
        }
        return view;
    }

    /// <summary>One side of a row: the border, then the column with the shadow and the tile.</summary>
    static SpriteRenderer Side(string name, Transform row, float x)
    {
        // The left side sits at x -1.4 and the right at x 1.4 within the row.
        var side = Make(name, row);
        side.transform.localPosition = new Vector3(x, 0, 0);
        var border = MakeSprite("Border", side.transform);
        var column = Make("Column", side.transform);
        // The shadow and the tile share the Column object; the tile's ClickListner is given the
        // shadow as its sibling.
        var shadow = MakeSprite("Shadow", column.transform);
        shadow.gameObject.AddComponent<BonusIndicator>().spRand = shadow;
        var tile = MakeSprite("Tile", column.transform);
        tile.gameObject.AddComponent<ClickListner>().siblingsShadow = shadow.gameObject;
        // Returns the border renderer, which becomes the row's spLeft or spRight.
        return border;
    }

    // ---- 2 Stat, 3 Language, 4 More, 5 Purchase ----

    static void Stat()
    {
        Common();
        var page = Make("StatPage").AddComponent<StatPage>();
        page.UIBestScore = MakeText("BestScore", page.transform);
        page.UIGamePlayed = MakeText("GamesPlayed", page.transform);
        page.UITotalScore = MakeText("TotalScore", page.transform);
        page.UIAvg = MakeText("Average", page.transform);
        page.UITimeSpent = MakeText("TimeSpent", page.transform);
    }

    static void Language()
    {
        Common();
        var page = Make("LanguagePage").AddComponent<LanguagePage>();
        page.languageTitle = MakeText("language", page.transform);
        // Each UILocalization text is named after its key, since Localize.ChangeLanguage looks up
        // the object's name; the rate, share and exit texts start with their key as their text.
        page.languageTitle.gameObject.AddComponent<UILocalization>();
        page.selectedLanguageButtonSprite = new Sprite("SelectedLanguage");
        page.deselectedLanguageButtonSprite = new Sprite("Language");
        var languages = new List<GameObject>();
        foreach (var language in new[] { "English", "Spanish" })
        {
            var button = Make(language, page.transform);
            // The foreach variable is fresh on each pass, so each button's listener passes that
            // button itself.
            button.AddComponent<Button>().onClick.AddListener(() => page.ChangeLanguage(button));
            MakeImage("BG", button.transform);
            languages.Add(button);
        }
        // buttons follows the order English, Spanish.
        page.buttons = languages.ToArray();
        foreach (var key in new[] { "rate", "share", "exit" })
            MakeText(key, page.transform, key).gameObject.AddComponent<UILocalization>();
    }

    static void More()
    {
        Common();
        var ui = Make("MoreGamesUi").AddComponent<MoreGamesUi>();
        // MoreGamesUi's private holder and item prefab are set through Set; the item prefab's
        // MoreGameUiItem shows through a RawImage on the same object.
        Set(ui, "holder", Make("Holder", ui.transform).transform);
        var item = Make("MoreGameItem");
        Set(item.AddComponent<MoreGameUiItem>(), "image", item.AddComponent<RawImage>());
        Set(ui, "itemPrefab", Engine.MakePrefab(item));
    }

    static void Purchase()
    {
        Common();
        // The purchase scene holds only an empty item holder and a balance holder with an Animator
        // and a Text.
        Make("UICharacterItemHolder");
        var balance = Make("Balance");
        var holder = Make("Holder", balance.transform);
        holder.AddComponent<Animator>();
        holder.AddComponent<Text>();
    }
}
