/*
 * Drives the game headless from typed commands, building its whole scene in code. The constructor
 * sends console output into Log, resets Engine and DOTween, points persistent data at the given
 * folder, builds the scene and settles. Run splits one command line and sends it to a tap, drag,
 * scroll, purchase, wait or reflected method call. It then settles and returns View's text. Run
 * clears Log and the moved list, Settle fills moved, and View reads it. Wire fills fields by
 * matching object names, so objects made before a Wire call are reused rather than created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DG.Tweening;
using SIS;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene in code, runs frames at a fixed step, takes typed
/// commands (a button's method, a tap, a drag across the wheel, a purchase, a wait) and, once the
/// game has settled, tells what a player would see.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Set in BuildScene; nearly every command and the whole view read the game through it.
    /// </summary>
    public UIManager UI;
    /// <summary>
    /// Holds 40 rows in order, so level pack n sits at index n - 1, as TapPack assumes.
    /// </summary>
    public readonly List<LevelPack> LevelPacks = new List<LevelPack>();
    /// <summary>What the game logged during the last command.</summary>
    public readonly StringWriter Log = new StringWriter();
    Transform canvas;
    ScrollRect levelScroll;
    /// <summary>
    /// Names of things that moved while settling, possibly repeated; cleared by Run and printed by
    /// View without duplicates.
    /// </summary>
    readonly List<string> moved = new List<string>();

    public GameHost(string dataFolder)
    {
        // From here on Console output lands in Log, so Program keeps the earlier Console.Out to
        // print to.
        Console.SetOut(Log);
        // Engine and tweens are reset before anything is built, so nothing from an earlier host
        // carries over.
        Engine.Reset();
        DOTween.KillAll();
        DOTween.Init();
        // Saved data is kept under this folder, which Program takes from --data.
        Application.persistentDataPath = dataFolder;
        BuildScene();
        // Lets start-up animations finish before the first View.
        Settle();
    }

    /// <summary>
    /// Makes objects named by index, e.g. Blanks&lt;Sprite&gt;("LetterImages", 26) gives
    /// LetterImages0 to LetterImages25.
    /// </summary>
    static List<T> Blanks<T>(string name, int count) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToList();

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Depth first: root itself is checked before its children, the first match in child order
    /// wins, and null comes back when nothing matches.
    /// </summary>
    static Transform FindBelow(Transform root, string name) =>
        root.name == name ? root : root.children.Select(c => FindBelow(c, name)).FirstOrDefault(t => t != null);

    /// <summary>
    /// Points each unset public field of the script at the object of the same name below root,
    /// made there when missing, and gives the lists of sprites and clips their blank entries.
    /// </summary>
    static void Wire(object script, Transform root)
    {
        // Only public instance fields are wired; private ones keep their values.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Any value that is not null is kept unless it is an empty list, which is refilled. A
            // boxed value-type field is never null, so such fields are always skipped.
            if (f.GetValue(script) is object set && !(set is System.Collections.IList list && list.Count == 0)) continue;
            // The CoinTextLabel field is given the object named CoinText.
            string name = f.Name == "CoinTextLabel" ? "CoinText" : f.Name;
            Type t = f.FieldType;
            // The sprite lists get 50 entries for UIBackgroundImages, 26 for LetterImages and 5
            // otherwise.
            if (t == typeof(List<Sprite>)) f.SetValue(script, Blanks<Sprite>(name, name == "UIBackgroundImages" ? 50 : name == "LetterImages" ? 26 : 5));
            else if (t == typeof(List<AudioClip>)) f.SetValue(script, Blanks<AudioClip>(name, 40));
            else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                // A missing object is made under root with an Image and a CanvasGroup, so it can
                // be shown, faded or hidden like the rest.
                GameObject g = FindBelow(root, name)?.gameObject ?? Make(name, root, typeof(Image), typeof(CanvasGroup));
                // A component field gets the object's existing component of that type, which is
                // added when absent.
                if (t == typeof(GameObject)) f.SetValue(script, g);
                else f.SetValue(script, g.GetComponent(t) ?? g.AddComponent(t));
            }
        }
    }

    void BuildScene()
    {
        // The MainCamera tag is what Camera.main looks for, which Angle and ScreenPoint use.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Make("EventSystem", null, typeof(EventSystem));
        canvas = Make("Canvas", null).transform;
        Make("CopyrightCC", canvas, typeof(TextMeshProUGUI));
        Make("PlayButtonImage", canvas, typeof(Image));
        Make("Shop", canvas, typeof(ShopManager), typeof(IAPListener));

        UI = Make("UIManager", canvas).AddComponent<UIManager>();
        UI.dbManager = Make("Database", canvas).AddComponent<SimpleSQL.SimpleSQLManager>();
        // The database script is read from Data/Game.sql beside the running program.
        UI.dbManager.databaseScript = Path.Combine(AppContext.BaseDirectory, "Data", "Game.sql");
        foreach (string sound in new[] { "SoundManager", "SoundManagerTwo", "SoundManagerThree" })
        {
            SoundManager manager = Make(sound, canvas, typeof(AudioSource)).AddComponent<SoundManager>();
            manager.soundClips = Blanks<AudioClip>(sound, 40);
            // Each sound object's name must match a UIManager field name, since the field is
            // looked up by that name.
            typeof(UIManager).GetField(sound).SetValue(UI, manager);
        }
        UI.AdManager = Make("AdManager", canvas).AddComponent<AdManager>();
        UI.AdManager.UIStateManager = UI;
        // The board lives at the scene root, outside the canvas.
        UI.Board = Make("Board", null).transform;
        UI.LetterTilePrefab = LetterTilePrefab();

        GameObject lineDrawer = Make("LineDrawer", canvas, typeof(LineRenderer));
        UI.LineDrawer = lineDrawer.AddComponent<LineDrawer>();
        UI.LineDrawer.UIStateManager = UI;
        UI.LineDrawer.lineRenderer = lineDrawer.GetComponent<LineRenderer>();
        UI.LineDrawer.textPreview = Make("TextPreview", canvas).AddComponent<TextPreview>();
        UI.LineDrawer.textPreview.text = Make("TextPreviewText", canvas, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        // The fields set above are kept by Wire; only the unset ones are filled from objects under
        // the canvas.
        Wire(UI.LineDrawer, canvas);

        Pan pan = Make("PanContainer", canvas).AddComponent<Pan>();
        pan.UIStateManager = UI;

        // These are made inactive before Wire(UI), which then finds them by name instead of making
        // visible ones. Their names must match UIManager's fields exactly.
        foreach (string hidden in new[] { "StorePanelContainer", "SettingsPanelContainer", "SettingsPrefsPanelContainer", "FreeCoinsPanelContainter", "ModalBackDrop", "ClickOutBox1", "ClickOutBox2", "ClickOutBox3", "ClickOutBox4", "GuideArrows" })
            Make(hidden, canvas, typeof(Image), typeof(CanvasGroup)).SetActive(false);
        Wire(UI, canvas);
        // Gives the doubled-reward button its starting label before any level is played.
        UI.CollectDoubleButtonText.SetText("Collect 50");
        // Home stays at x 0 and the other panels sit off to the side. View decides the screen by
        // which panel is at x 0.
        UI.LevelPanel.anchoredPosition = new Vector2(800, 0);
        UI.GamePanel.anchoredPosition = new Vector2(1600, 0);

        // The level list is placed under the level panel.
        GameObject scroll = Make("LevelScroll", UI.LevelPanel, typeof(ScrollRect));
        levelScroll = scroll.GetComponent<ScrollRect>();
        levelScroll.content = Make("LevelContent", scroll.transform).transform;
        // Builds rows 1 to 40.
        for (int i = 1; i <= 40; i++) LevelPacks.Add(LevelPackRow(i, levelScroll.content));
    }

    GameObject LetterTilePrefab()
    {
        // The tile is built at the root with its script wired, and Engine.MakePrefab's result
        // becomes UIManager's tile prefab.
        GameObject tile = Make("LetterTile", null, typeof(SpriteRenderer));
        LetterTile script = tile.AddComponent<LetterTile>();
        script.UIStateManager = UI;
        Wire(script, tile.transform);
        return Engine.MakePrefab(tile);
    }

    /// <summary>One row of level select: five packs and the sub-level panel that a pack opens.</summary>
    LevelPack LevelPackRow(int levelPackIndex, Transform content)
    {
        // Rows are named LevelPack1 to LevelPack40.
        GameObject row = Make("LevelPack" + levelPackIndex, content);
        Transform container = Make("SubLevelContainer", row.transform, typeof(CanvasGroup)).transform;
        Make("PackNumber", container, typeof(TextMeshProUGUI));
        foreach (string panel in new[] { "SubLevelPanel", "SubLevelAnimationPanel", "SubLevelPanelComplete" })
            Make(panel, container, typeof(Image));
        // Only LevelsRowOne gets sub-levels; rows two and three stay empty.
        Transform levels = Make("LevelsRowOne", container).transform;
        Make("LevelsRowTwo", container);
        Make("LevelsRowThree", container);
        for (int i = 1; i <= 5; i++)
        {
            // TapSubLevel and LevelSelectView find these by the names subLevel1 to subLevel5.
            // State reads their LockIcon, CircleComplete and SelectedFlag children.
            GameObject subLevel = Make("subLevel" + i, levels, typeof(Image), typeof(Button));
            subLevel.AddComponent<Level>().SubLevelIndex = i;
            Make("LevelText", subLevel.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().SetText(i.ToString());
            Make("LockIcon", subLevel.transform, typeof(Image));
            Make("Circle", subLevel.transform, typeof(Image), typeof(Shadow));
            foreach (string part in new[] { "CircleComplete", "CircleBorder", "SelectedFlag" }) Make(part, subLevel.transform, typeof(Image));
        }
        for (int i = 1; i <= 5; i++)
        {
            GameObject pack = Make("pack" + i, row.transform, typeof(Image), typeof(Button));
            pack.AddComponent<Pack>().PackIndex = i;
            Make("PackText", pack.transform, typeof(TextMeshProUGUI));
            // TopIcon sits inside the pack's LockIcon.
            Make("TopIcon", Make("LockIcon", pack.transform, typeof(Image)).transform, typeof(Image));
            Make("Circle", pack.transform, typeof(Image), typeof(Shadow)).tag = "LevelSelectBackColor";
            foreach (string part in new[] { "CircleComplete", "CircleBorder", "SelectedFlag", "SelectedFlagComplete" }) Make(part, pack.transform, typeof(Image));
        }
        foreach (string title in new[] { "LevelTitleContainer", "LevelTitleContainerComplete" })
        {
            Transform titleContainer = Make(title, row.transform).transform;
            // The complete container's labels end in Complete, e.g. LevelTitleComplete and
            // LevelProgressComplete.
            string suffix = title.EndsWith("Complete") ? "Complete" : "";
            Make("LevelTitle" + suffix, titleContainer, typeof(TextMeshProUGUI)).tag = "LevelSelectForeColor";
            Make("LevelProgress" + suffix, titleContainer, typeof(TextMeshProUGUI)).tag = "LevelSelectForeColor";
        }
        // The script is added after all children exist, so Wire finds them instead of making new
        // ones.
        LevelPack levelPack = row.AddComponent<LevelPack>();
        levelPack.LevelPackIndex = levelPackIndex;
        levelPack.UIStateManager = UI;
        Wire(levelPack, row.transform);
        return levelPack;
    }

    /// <summary>
    /// Runs frames until no coroutine waits and every tween has ended (a pulse that goes on by
    /// itself aside), noting the tiles and the star that moved meanwhile.
    /// </summary>
    void Settle()
    {
        // Caps settling at 60 seconds of game time, so an endless tween or coroutine cannot hang a
        // command.
        float end = Time.time + 60f;
        do
        {
            // Tile positions and the star angle are taken before each frame and compared after it.
            Dictionary<LetterTile, Vector3> tiles = Tiles().ToDictionary(t => t, t => t.transform.position);
            float star = UI.ValidWordStar.eulerAngles.z;
            Engine.Frame();
            // p.Key is false for a destroyed tile, which is skipped. Moves under 0.01 units are
            // ignored.
            if (tiles.Any(p => p.Key && Vector3.Distance(p.Key.transform.position, p.Value) > 0.01f)) moved.Add("tiles");
            if (star != UI.ValidWordStar.eulerAngles.z) moved.Add("star");
        }
        while ((DOTween.IsBusy || Engine.CoroutineCount > 0) && Time.time < end);
    }

    /// <summary>
    /// Runs frames for the whole time, whether or not anything is busy.
    /// </summary>
    void Wait(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end) Engine.Frame();
    }

    /// <summary>
    /// An empty sequence when no board exists, with empty grid cells left out.
    /// </summary>
    IEnumerable<LetterTile> Tiles() =>
        UI.m_allGamePieces == null ? Enumerable.Empty<LetterTile>() : UI.m_allGamePieces.Cast<LetterTile>().Where(t => t != null);

    /// <summary>Runs one typed command, lets the game settle and returns what it shows.</summary>
    public string Run(string line)
    {
        // Each command reports only its own log and movement.
        Log.GetStringBuilder().Clear();
        moved.Clear();
        // Repeated spaces are ignored. A blank line returns the view without running frames.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return View();
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            // InvariantCulture makes "0.5" parse the same under any locale.
            case "wait": Wait(float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture)); break;
            // E.g. "pack 2 3" taps pack 3 of level pack 2, both counted from 1.
            case "pack": TapPack(int.Parse(args[0]), int.Parse(args[1])); break;
            case "level": TapSubLevel(int.Parse(args[0])); break;
            // drag keeps the pointer down afterwards; spell lets go at the end.
            case "drag": Drag(args[0], false); break;
            case "spell": Drag(args[0], true); break;
            case "release": Engine.PointerUp(); break;
            case "scroll": ScrollOnPack(float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture)); break;
            // An id without a dot gets the fixed product prefix, e.g. "buy coins" buys the prefix
            // plus "coins".
            case "buy": IAPManager.PurchaseProduct(args[0].Contains('.') ? args[0] : "com.telvanex.apollo14." + args[0]); break;
            // Saves and resets without settling or building a view.
            case "quit": PlayerPrefs.Save(); Engine.Reset(); return "bye";
            // Any other word is taken as a method name.
            default: Call(words[0], args); break;
        }
        Settle();
        return View();
    }

    /// <summary>A public method that a button calls: UIManager's, else the open level pack row's.</summary>
    void Call(string method, string[] args)
    {
        LevelPack open = OpenLevelPack();
        // UIManager is tried first. LevelPack's methods are reachable only while a row's sub-level
        // panel is open.
        object target = typeof(UIManager).GetMethod(method) != null ? UI : open != null && typeof(LevelPack).GetMethod(method) != null ? open : null;
        if (target == null)
        {
            Debug.Log("Unknown command: " + method);
            return;
        }
        MethodInfo m = target.GetType().GetMethod(method);
        // Arguments are converted to each parameter's type in order, e.g. "true" for a bool.
        // Parameters past the typed ones take their declared defaults.
        object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
        Engine.Guard(() => m.Invoke(target, values));
    }

    /// <summary>
    /// The open row is the first whose sub-level container is active in the hierarchy.
    /// </summary>
    LevelPack OpenLevelPack() => LevelPacks.FirstOrDefault(p => p.SubLevelContainer.gameObject.activeInHierarchy);

    /// <summary>A tap on a pack tile, as its button calls it; a locked pack does not answer.</summary>
    void TapPack(int levelPackIndex, int packIndex)
    {
        LevelPack row = LevelPacks[levelPackIndex - 1];
        Button button = row.transform.Find("pack" + packIndex).GetComponent<Button>();
        // A locked pack's button is not interactable, so the tap does nothing.
        if (!button.interactable) return;
        // The pack is selected first, then pressed and released, then handed to the row, in the
        // order a real tap gives.
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        UI.PackMouseDown();
        UI.PackMouseUp();
        row.SelectPack(button);
    }

    void TapSubLevel(int subLevelIndex)
    {
        LevelPack row = OpenLevelPack();
        // With no open row, row and button are null and nothing is tapped. Sub-levels are looked
        // up among subLevel1's siblings.
        Button button = row?.subLevel1.transform.parent.Find("subLevel" + subLevelIndex).GetComponent<Button>();
        if (button != null && button.interactable) row.SelectLevel(button);
    }

    /// <summary>A pointer drag that starts on a pack tile: the tile hands it to the level list.</summary>
    void ScrollOnPack(float distance)
    {
        // The drag always starts on pack 1 of the first row; only the vertical delta is given.
        Pack pack = LevelPacks[0].pack1.GetComponent<Pack>();
        PointerEventData pointer = new PointerEventData(EventSystem.current) { delta = new Vector2(0, distance) };
        pack.OnPointerDown(pointer);
        pack.OnDrag(pointer);
        pack.OnPointerUp(pointer);
    }

    /// <summary>
    /// Turns a wheel letter's world position into the screen point the pointer is sent to.
    /// </summary>
    Vector3 ScreenPoint(int letterIndex) => Camera.main.WorldToScreenPoint(UI.LineDrawer.letterPositions[letterIndex]);

    /// <summary>
    /// Touches the wheel letters in turn (a letter that is the one before the last is a move
    /// back), holding until the game takes each, and lets go at the end when asked.
    /// </summary>
    void Drag(string letters, bool release)
    {
        // Without a wheel on show, nothing is touched.
        if (UI.LineDrawer.letterPositions.Count == 0 || Pan.instance.Letters.Count == 0) return;
        // While the pointer is still down from an earlier drag, the chain goes on from
        // LineDrawer's current indexes.
        List<int> chain = Input.GetMouseButton(0) ? new List<int>(UI.LineDrawer.currentIndexes) : new List<int>();
        foreach (char letter in letters.ToUpper())
        {
            // With Letters C, A, T and chain [0, 1] (C A), typing C picks index 0 and shortens the
            // chain to [0]. Typing T picks the first unused T, index 2.
            int index = chain.Count >= 2 && Pan.instance.Letters[chain[chain.Count - 2]] == letter.ToString()
                ? chain[chain.Count - 2]
                : Enumerable.Range(0, Pan.instance.Letters.Count).FirstOrDefault(i => Pan.instance.Letters[i] == letter.ToString() && !chain.Contains(i), -1);
            // A letter that is absent or already used stops the rest of the word.
            if (index < 0) break;
            if (chain.Count >= 2 && index == chain[chain.Count - 2]) chain.RemoveAt(chain.Count - 1);
            else chain.Add(index);
            // A first touch that the game does not take yet is let go and tried again.
            bool touch = !Input.GetMouseButton(0);
            // The preview text is how the loop tells that the game took the letter.
            string before = UI.LineDrawer.textPreview.GetText();
            // Each letter gets up to 3 seconds before the next is tried.
            float end = Time.time + 3f;
            do
            {
                // A retried first touch releases and runs a frame before pressing again.
                if (touch && Input.GetMouseButton(0)) { Engine.PointerUp(); Engine.Frame(); }
                if (touch) Engine.PointerDown(ScreenPoint(index));
                else Engine.PointerMove(ScreenPoint(index));
                Engine.Frame();
            }
            while (UI.LineDrawer.textPreview.GetText() == before && Time.time < end);
        }
        if (release) Engine.PointerUp();
    }

    /// <summary>What a player sees now.</summary>
    public string View()
    {
        StringBuilder view = new StringBuilder();
        // Only the panels' x positions are read; 0 means on screen.
        float home = UI.HomePanel.anchoredPosition.x, levels = UI.LevelPanel.anchoredPosition.x;
        // Home wins when its panel is at 0, then level select; otherwise it is the game.
        view.AppendLine("screen: " + (home == 0 ? "Home" : levels == 0 ? "Level select" : "Game"));
        view.AppendLine("title: " + UI.NavLabel.text);
        view.AppendLine("coins: " + UI.CoinTextLabel.text);
        // The background shown is the panel with alpha above 0.5.
        view.AppendLine("background: " + (UI.BackgroundPanelOne.color.a > 0.5f ? UI.BackgroundPanelOne : UI.BackgroundPanelTwo).sprite?.name);
        if (UI.AdManager.bannerView != null && UI.AdManager.bannerView.IsShowing) view.AppendLine("banner ad");
        if (UI.GuideArrows.activeSelf) view.AppendLine("guide arrows");
        // Newlines are flattened so the tutorial stays on one line.
        if (UI.TutorialPanelText.color.a > 0.5f && UI.TutorialPanelText.text != "") view.AppendLine("tutorial: " + UI.TutorialPanelText.text.Replace("\n", " "));
        // The board is described only when neither home nor level select is at x 0.
        if (home != 0 && levels != 0) GameView(view);
        if (levels == 0) LevelSelectView(view);
        // The shop's message is appended only when it is not empty.
        if (UI.StorePanelContainer.gameObject.activeSelf) view.AppendLine("panel: store" + (ShopManager.GetInstance().message != "" ? " - " + ShopManager.GetInstance().message : ""));
        if (UI.SettingsPanelContainer.gameObject.activeSelf) view.AppendLine("panel: menu");
        if (UI.SettingsPrefsPanelContainer.gameObject.activeSelf)
            view.AppendLine("panel: preferences - sound effects " + Check(UI.SoundEffectsCheck) + ", ambience " + Check(UI.AmbienceCheck) + ", haptics " + Check(UI.HapticsCheck) + (UI.TurnOffAdsSettingCheck.GetComponent<CanvasGroup>().alpha > 0 ? ", ads on" : ""));
        if (UI.FreeCoinsPanelContainter.gameObject.activeSelf) view.AppendLine("panel: free coins");
        if (moved.Count > 0) view.AppendLine("moved: " + string.Join(", ", moved.Distinct()));
        return view.ToString();
    }

    /// <summary>
    /// A checkbox counts as on when it shows the first checkbox sprite.
    /// </summary>
    string Check(Image check) => check.sprite == UI.CheckboxImages[0] ? "on" : "off";

    void GameView(StringBuilder view)
    {
        LetterTile[] tiles = Tiles().ToArray();
        if (tiles.Length > 0)
        {
            view.AppendLine("board:");
            // Width and height come from the largest tile coordinates plus one.
            int width = tiles.Max(t => t.x) + 1, height = tiles.Max(t => t.y) + 1;
            for (int y = 0; y < height; y++)
            {
                StringBuilder row = new StringBuilder("  ");
                for (int x = 0; x < width; x++)
                {
                    LetterTile t = UI.m_allGamePieces[x, y];
                    // A revealed letter is upper case, or lower case when hinted; '@' is a
                    // floater, '$' a butterfly coin, '+' a hint border, '#' hidden, '.' empty.
                    row.Append(t == null ? '.' : t.LetterRevealed ? (t.LetterHinted ? t.Letter.ToLower()[0] : t.Letter[0])
                        : t.LetterFloater ? '@' : t.ButterflyCoin.color.a > 0.5f ? '$' : t.LetterHintBorder.color.a > 0.5f ? '+' : '#');
                }
                // Trailing empty cells are dropped from each row.
                view.AppendLine(row.ToString().TrimEnd('.'));
            }
            // Counts hidden tiles whose transform is still being tweened.
            int pulsing = tiles.Count(t => !t.LetterRevealed && DOTween.IsTweening(t.transform));
            if (pulsing > 0) view.AppendLine("pulsing: " + pulsing + " tiles");
        }
        // The wheel is listed only while it is scaled up and has letter positions.
        if (Pan.instance.transform.localScale.x > 0.5f && UI.LineDrawer.letterPositions.Count > 0)
        {
            // Sorting by Angle, largest first, lists the letters clockwise from the top.
            List<int> order = Enumerable.Range(0, Pan.instance.Letters.Count).OrderByDescending(i => Angle(UI.LineDrawer.letterPositions[i])).ToList();
            view.AppendLine("wheel: " + string.Join(" ", order.Select(i => Pan.instance.Letters[i])));
        }
        if (UI.LineDrawer.textPreview.GetText() != "") view.AppendLine("spelled: " + UI.LineDrawer.textPreview.GetText());
        if (UI.LineDrawer.lineRenderer.positionCount > 0) view.AppendLine("line: " + UI.LineDrawer.lineRenderer.positionCount + " points");
        if (UI.ValidWordCount.text != "") view.AppendLine("extra words: " + UI.ValidWordCount.text);
        if (UI.LevelCompleteViewVisible)
        {
            view.AppendLine("level complete: " + UI.ProgressLabel.text);
            if (UI.QuotePanel.localScale.x > 0.5f) view.AppendLine("quote: " + UI.QuoteContent.text.Replace("\n", " - "));
            if (UI.CollectButton.localScale.x > 0.5f) view.AppendLine("button: " + UI.CollectButtonText.text);
            // A doubled-reward button at y -10000 is treated as hidden.
            if (UI.CollectDoubleButton.localScale.x > 0.5f && UI.CollectDoubleButton.anchoredPosition.y != -10000f) view.AppendLine("button: " + UI.CollectDoubleButtonText.text);
        }
    }

    /// <summary>Clockwise from the top of the wheel.</summary>
    float Angle(Vector3 p)
    {
        // Measured from the wheel centre, half the orthographic size below the camera, as Pan
        // places it; atan2 gives a value in (-π, π].
        float a = (float)Math.Atan2(p.y - Camera.main.transform.position.y + Camera.main.orthographicSize / 2f, p.x - Camera.main.transform.position.x);
        // Angles past the top wrap below -π, so the top (π/2) ranks first, then right (0), bottom
        // (-π/2), left (-π), and a letter just left of the top last. The 0.001 keeps the top
        // letter from wrapping on rounding.
        return a > Math.PI / 2 + 0.001 ? a - 2f * (float)Math.PI : a;
    }

    void LevelSelectView(StringBuilder view)
    {
        // The list's scroll offset is reported as content's anchored y.
        view.AppendLine("list scrolled: " + levelScroll.content.anchoredPosition.y);
        foreach (LevelPack row in LevelPacks)
        {
            // The progress label comes from whichever title container is active.
            TextMeshProUGUI progress = row.LevelTitleContainer.activeSelf ? row.LevelProgress : row.LevelProgressComplete;
            string[] states = Enumerable.Range(1, 5).Select(i => State(row.transform.Find("pack" + i))).ToArray();
            // Titles are indexed from 0, so level pack n reads LevelTitles[n - 1].
            view.AppendLine(row.LevelPackIndex + ": " + UI.LevelTitles[row.LevelPackIndex - 1] + " " + progress.text + ": " + string.Join(" ", states));
        }
        LevelPack open = OpenLevelPack();
        if (open != null)
        {
            Transform levels = open.subLevel1.transform.parent;
            // The sub-level line is headed by the open row's PackNumber text.
            view.AppendLine("sub-levels " + open.SubLevelContainer.Find("PackNumber").GetComponent<TextMeshProUGUI>().text + ": "
                + string.Join(" ", Enumerable.Range(1, 5).Select(i => State(levels.Find("subLevel" + i)))));
        }
    }

    static string State(Transform item)
    {
        bool Shown(string part) => item.Find(part) is Transform t && t.gameObject.activeSelf;
        // A shown lock means locked, else a shown complete circle means complete, else open; a
        // missing part counts as hidden.
        string state = Shown("LockIcon") ? "locked" : Shown("CircleComplete") ? "complete" : "open";
        // Either selected flag adds '*', e.g. "complete*".
        return state + (Shown("SelectedFlag") || Shown("SelectedFlagComplete") ? "*" : "");
    }
}
