// The start's scenes: every scene the game loads, built in code from the game's own components on
// placeholder objects, with only the names, tags and inspector links its scripts look up.
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const string Logon = "Logon";
    /// <summary>
    /// Holds roots made by Go since the last Live, all still inactive. Live turns them on together,
    /// so no root in a scene or prefab becomes active before its components and inspector links are
    /// set.
    /// </summary>
    static readonly List<GameObject> pending = new List<GameObject>();
    /// <summary>
    /// Prefabs built in Register and read by the later builders. The network player goes to the
    /// sign-in scene's manager, and the avatar, UI, scene changer and item manager go to the
    /// GameController.
    /// </summary>
    static GameObject networkPlayer, avatar, gameUI, sceneChanger, worldItemManager;
    /// <summary>
    /// Item and person prefabs, each made by Item or Npc. The WorldItemManager gets all twelve, the
    /// inventory gets five, and the campus badge giver gets the badge.
    /// </summary>
    static GameObject usb, cloud, wifi, badge, phone, pwd, quest, phoneTrigger, zuck, hacker, npcMale, npcFemale;

    public static void Register()
    {
        // The project's tags (Unity's tag manager), known before any scene uses them.
        GameObject.Prefab(() =>
        {
            GameObject g = new GameObject { name = "Tags" };
            foreach (string t in new[] { "PlayerCamera", "GameOverManager", "InstanceWorldItems", "Hacktron", "Inventory" }) g.tag = t;
            return g;
        });
        networkPlayer = GameObject.Prefab(() =>
        {
            GameObject g = Go("NetworkPlayer", null, "NetworkPlayer");
            g.AddComponent<NetworkIdentity>();
            g.AddComponent<Player>();
            return Live(g);
        });
        // Each Item call registers its own prefab. The second argument becomes WorldItem.ItemKind;
        // badge's 16 equals ItemKinds.BADGE.
        usb = Item("usb", 1); cloud = Item("cloud", 2); wifi = Item("wifi", 3); badge = Item("badge", 16);
        phone = Item("phone", 17); pwd = Item("password", 7);
        quest = Item("question", 10, g => g.AddComponent<QuestionTrigger>());
        phoneTrigger = Item("PhoneTrigger", 0, g => g.AddComponent<PhoneTrigger>());
        zuck = Npc("zuck_npc", 9, "Oh, you found me! Mark me down as found.");
        hacker = Npc("hacker_npc", 9, "You caught me hacking. Fine, I'm marked.");
        npcMale = Npc("male_npc", 13, null); npcFemale = Npc("female_npc", 13, null);
        avatar = GameObject.Prefab(BuildAvatar);
        gameUI = GameObject.Prefab(BuildGameUI);
        sceneChanger = GameObject.Prefab(() => { GameObject g = Go("SceneChanger", null, "SceneChanger"); g.AddComponent<SceneChanger>(); return Live(g); });
        worldItemManager = GameObject.Prefab(() =>
        {
            WorldItemManager w = Go("WorldItemManager", null, "WorldItemManager").AddComponent<WorldItemManager>();
            w.prefabUsbObject = usb; w.prefabCloudObject = cloud; w.prefabWifiObject = wifi; w.prefabBadgeObject = badge;
            w.prefabPhoneObject = phone; w.prefabPwdObject = pwd; w.prefabQuestObject = quest; w.prefabPhoneTriggerObject = phoneTrigger;
            w.prefabZuck = zuck; w.prefabHacker = hacker; w.prefabNpcMale = npcMale; w.prefabNpcFemale = npcFemale;
            return Live(w.gameObject);
        });
        SceneManager.Register(Logon, BuildLogon);
        SceneManager.Register("MainMenu", BuildMainMenu);
        SceneManager.Register("NewGame", BuildNewGame);
        // Every scene named on either side of a SceneChanger.sceneMapping entry gets the generic
        // world builder, and Distinct makes that happen once per name. MainMenu and NewGame are
        // left out because they are registered with their own builders above.
        foreach (string scene in SceneChanger.sceneMapping.SelectMany(m => new[] { m.previousScene, m.currentScene })
                     .Distinct().Where(s => s != "NewGame" && s != "MainMenu"))
        {
            // In C# the foreach variable is fresh on each pass, so each lambda builds its own
            // scene name rather than the last one.
            SceneManager.Register(scene, () => BuildWorld(scene));
        }
    }

    // A new object: a root starts inactive until Live, a child sits at its parent's position plus (x, y, z).
    static GameObject Go(string name, GameObject parent = null, string tag = null, float x = 0, float z = 0, float y = 0)
    {
        GameObject g = new GameObject { name = name };
        if (tag != null) g.tag = tag;
        // Roots stay inactive and wait in pending for Live. Children are parented instead, so they
        // follow their root's active state.
        if (parent == null) { g.SetActive(false); pending.Add(g); }
        else g.transform.parent = parent.transform;
        // Note the parameter order x, z, y. Go(n, null, null, -2) puts a root at (-2, 0, 0), and
        // Cam's Go(name, parent, null, 0, -3, 2) puts the camera 3 back on z and 2 above its
        // parent. The position is set after parenting, so it is a world position.
        g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
        return g;
    }

    static GameObject Live(GameObject result = null)
    {
        // The list is copied and cleared before activating. Any root that activation itself
        // creates lands in the emptied list for the next Live, not in the list being walked.
        List<GameObject> roots = pending.ToList();
        pending.Clear();
        foreach (GameObject g in roots) g.SetActive(true);
        // Returns the given object, or null. Prefab builders can end with return Live(g), and
        // scene builders with a bare Live().
        return result;
    }

    static Text Text(string name, GameObject parent, string text = "")
    {
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent) => Go(name, parent).AddComponent<Button>();

    static Image Image(string name, GameObject parent, float fill = 1f, float alpha = 1f)
    {
        Image i = Go(name, parent).AddComponent<Image>();
        i.fillAmount = fill;
        // The image is white, tinted only by alpha. Its fill amount and alpha are what look
        // reports for each image.
        i.color = new Color(1f, 1f, 1f, alpha);
        return i;
    }

    static GameObject Panel(string name, GameObject parent, string title = null, bool active = true)
    {
        GameObject g = Go(name, parent);
        // The heading goes in a child Text named after the panel, such as MainScreenTitle, which
        // look prints.
        if (title != null) Text(name + "Title", g, title);
        g.SetActive(active);
        return g;
    }

    static CinemachineVirtualCamera Cam(string name, GameObject parent)
    {
        GameObject g = Go(name, parent, null, 0, -3, 2);
        g.SetActive(false);
        return g.AddComponent<CinemachineVirtualCamera>();
    }

    static GameObject Item(string name, int kind, System.Action<GameObject> extra = null) => GameObject.Prefab(() =>
    {
        GameObject g = Go(name);
        g.AddComponent<BoxCollider>();
        WorldItem w = g.AddComponent<WorldItem>();
        w.ItemKind = kind;
        w.ItemLabel = w.ItemTargetName = "";
        // The extra hook adds its components before Live, so the item is complete when it is
        // activated.
        extra?.Invoke(g);
        return Live(g);
    });

    static GameObject Npc(string name, int kind, string dialog) => Item(name, kind, g =>
    {
        g.AddComponent<Rigidbody>();
        g.AddComponent<Animator>();
        NpcMovement m = g.AddComponent<NpcMovement>();
        m.path = new List<Vector3>();
        m.waitTime = 2f;
        NPCManager n = g.AddComponent<NPCManager>();
        // Only calls given a dialog line, zuck_npc and hacker_npc, count as world items. male_npc
        // and female_npc get isWorldItem false and a null dialog.
        n.isWorldItem = dialog != null;
        n.dialog = dialog;
    });

    static void BuildLogon()
    {
        LogonNetworkManager manager = Go("NetworkManager").AddComponent<LogonNetworkManager>();
        // onlineScene is Mirror's scene to switch to on going online, set here to MainMenu.
        manager.playerPrefab = networkPlayer;
        manager.onlineScene = "MainMenu";
        GameObject canvas = Go("Canvas");
        Loading loading = Go("Loading", canvas).AddComponent<Loading>();
        loading.loadingFill = Image("LoadingFill", loading.gameObject, 0f);
        // MainScreen is built hidden and handed to Loading. The title, client text, hostname
        // input, logo and login button all sit inside it.
        GameObject main = loading.MainScreen = Panel("MainScreen", canvas, "Sign in with Facebook", false);
        manager.m_ClientText = Text("ClientText", main);
        // Typing into this field with the type command reaches SetHostname through onEndEdit.
        Go("Hostname", main).AddComponent<InputField>().onEndEdit.AddListener(manager.SetHostname);
        // The logo is drawn at alpha 0.4 and shared by the FBLoginButton and IntroMenuManager.
        GameObject logo = Image("FbLogo", main, 1f, 0.4f).gameObject;
        Button login = Button("LoginBtn", main);
        FBLoginButton fb = login.gameObject.AddComponent<FBLoginButton>();
        fb.FbLogo = logo;
        login.onClick.AddListener(fb.CallFBLogin);
        IntroMenuManager intro = Go("IntroMenu").AddComponent<IntroMenuManager>();
        intro.FbLogo = logo;
        intro.NetworkManager = manager.gameObject;
        intro.LoginBtn = login;
        // One Live activates the NetworkManager, Canvas and IntroMenu roots together.
        Live();
    }

    static void BuildMainMenu()
    {
        // The GameController gets a start position in the scene, plus the avatar, UI, scene
        // changer and item manager prefabs.
        GameController c = Go("GameController").AddComponent<GameController>();
        c.InitPlayerPosition = Go("InitPlayerPosition");
        c.playerPrefab = avatar;
        c.GameUIPrefab = gameUI;
        c.SceneChangerPrefab = sceneChanger;
        c.WorldItemManagerPrefab = worldItemManager;
        Live();
    }

    static void BuildNewGame()
    {
        // Makes two player roots, one at x -2 and one at x 2, each with a FollowTarget child 1.6
        // above it.
        foreach (string n in new[] { "player_male", "player_female" }) Go("FollowTarget", Go(n, null, null, n == "player_male" ? -2 : 2), null, 0, 0, 1.6f);
        // The selection camera sits 5 back on z and 1.6 up from the origin.
        Go("PlayerSelectionCam", null, null, 0, -5, 1.6f).AddComponent<CinemachineVirtualCamera>();
        Live();
    }

    static GameObject BuildAvatar()
    {
        // The Player tag is what Program's enter, leave and look, and Player.SaveGame, use to find
        // the avatar.
        GameObject g = Go("Avatar", null, "Player");
        CharacterController controller = g.AddComponent<CharacterController>();
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animator>();
        // The Emote child sits 2.2 above the avatar, shows "!" and starts hidden.
        // PlayerDialogManager gets it.
        GameObject emote = Go("Emote", g, null, 0, 0, 2.2f);
        emote.AddComponent<Text>().text = "!";
        emote.SetActive(false);
        g.AddComponent<PlayerDialogManager>().Emote = emote;
        ThirdPersonMovement move = g.AddComponent<ThirdPersonMovement>();
        move.controller = controller;
        move.playerText = Go("PlayerText", g, null, 0, 0, 2f);
        return Live(g);
    }

    // The panels' scripts come before GameUIManager, so their Start runs before it hides them.
    static GameObject BuildGameUI()
    {
        GameObject ui = Go("GameUI", null, "GameUI");
        Text scene = Text("SceneName", ui);
        scene.gameObject.AddComponent<SceneUI>().SceneNameDisplay = scene;
        CollectionManager collections = Go("Collections", ui).AddComponent<CollectionManager>();
        // Each pair is a kind number and the name of the Text that shows that kind's progress.
        collections.collectionItems = new[] { (1, "UsbProgress"), (5, "EmailProgress"), (8, "CryptoProgress"), (12, "SmsProgress") }
            .Select(k => new CollectionManager.CollectionItem { kind = k.Item1, displayText = Text(k.Item2, collections.gameObject) }).ToArray();
        GameObject box = Panel("DialogBox", ui);
        Text dialogText = Text("DialogText", box);
        Button next = Button("DialogNextBtn", box), exit = Button("DialogExitBtn", box);

        GameObject help = Panel("HelpMenu", ui, "Help: walk with arrows (walk H V SECONDS), Space jumps, C picks up, Z waves, " +
            "Return talks or uses; enter NAME walks into a door, item or person.");
        help.AddComponent<HelpMenuManager>().ExitGameBtn = Button("HelpExitBtn", help);

        GameObject menu = Panel("Mainmenu", ui, "Main Menu");
        MainMenuManager mm = menu.AddComponent<MainMenuManager>();
        mm.NewGameBtn = Button("NewGameBtn", menu);
        mm.LoadGameBtn = Button("LoadGameBtn", menu);
        mm.SaveGameBtn = Button("SaveGameBtn", menu);
        mm.LoadGameBtn2 = Button("LoadGameBtn2", menu);
        mm.SaveGameBtn2 = Button("SaveGameBtn2", menu);
        mm.HelpMenuBtn = Button("HelpMenuBtn", menu);
        mm.ExitGameBtn = Button("ExitGameBtn", menu);
        mm.HelpMenu = help;

        GameObject inv = Panel("Inventory", ui, "Inventory");
        inv.tag = "Inventory";
        InventoryManager im = inv.AddComponent<InventoryManager>();
        im.ExitBtn = Button("InventoryExitBtn", inv);
        // Each of the nine slots holds an inactive button named ExitButton. When active, look and
        // click tell them apart by slot, as in InventorySlot_3/ExitButton.
        for (int i = 1; i <= 9; i++) Button("ExitButton", Go("InventorySlot_" + i, inv)).gameObject.SetActive(false);
        im.prefabUsbObject = usb; im.prefabCloudObject = cloud; im.prefabWifiObject = wifi; im.prefabBadgeObject = badge; im.prefabPhoneObject = phone;

        GameObject q = Panel("QuestionBox", ui);
        QuestionBoxManager qb = q.AddComponent<QuestionBoxManager>();
        qb.QuestionContent = Text("QuestionText", q);
        qb.AllButtons = new List<Button>();
        qb.AllAnswers = new List<Text>();
        // AllButtons and AllAnswers are filled in the same order. Index 0 is the A button with its
        // AnswerAText, up to index 3 for D.
        foreach (string letter in new[] { "A", "B", "C", "D" })
        {
            Button b = Button("Answer" + letter, q);
            qb.AllButtons.Add(b);
            qb.AllAnswers.Add(Text("Answer" + letter + "Text", b.gameObject));
        }
        qb.ResultContent = Text("QuestionResult", q);
        qb.ExitBtn = Button("QuestionExitBtn", q);

        GameObject p = Panel("PhoneMenu", ui, "Phone");
        PhoneUIManager pm = p.AddComponent<PhoneUIManager>();
        pm.FromContent = Text("PhoneFrom", p);
        pm.TxtShowBtn = Button("TxtShowBtn", p);
        pm.DialogBox = Panel("PhoneDialogBox", p);
        pm.DialogText = Text("PhoneDialogText", pm.DialogBox);
        pm.DialogExitBtn = Button("PhoneDialogExitBtn", pm.DialogBox);
        pm.TxtIgnoreBtn = Button("TxtIgnoreBtn", p);
        pm.TxtReportBtn = Button("TxtReportBtn", p);
        pm.DuoMenu = Panel("DuoMenu", p, "Duo push: approve this sign-in?");
        pm.DuoIgnoreBtn = Button("DuoIgnoreBtn", pm.DuoMenu);
        pm.DuoReportBtn = Button("DuoReportBtn", pm.DuoMenu);
        pm.ResultContent = Text("PhoneResult", p);
        pm.ExitBtn = Button("PhoneExitBtn", p);

        GameObject h = Panel("HackatronMenu", ui, "Hacktron");
        HackatronUIManager hm = h.AddComponent<HackatronUIManager>();
        hm.FlagMenu = Panel("FlagMenu", h);
        hm.ScrollText = Text("FlagsText", hm.FlagMenu);
        hm.FinalFlagMenu = Panel("FinalFlagMenu", h, "Final flag", false);
        hm.FinalFlagText = Text("FinalFlagText", hm.FinalFlagMenu);
        hm.Fillbar = Image("Fillbar", h, 0f);
        hm.CounterText = Text("CounterText", h);
        hm.ExitBtn = Button("HackatronExitBtn", h);

        GameObject pl = Panel("PlayerMenu", ui, "Choose your avatar");
        NewGameUIManager ng = pl.AddComponent<NewGameUIManager>();
        ng.BackBtn = Button("BackBtn", pl);
        ng.ForwardBtn = Button("ForwardBtn", pl);
        ng.SelectBtn = Button("SelectBtn", pl);
        ng.SelectBtnText = Text("SelectBtnText", ng.SelectBtn.gameObject);

        DialogManager dialog = ui.AddComponent<DialogManager>();
        dialog.DialogMenu = box;
        dialog.textDisplay = dialogText;
        dialog.NextBtn = next;
        dialog.ExitBtn = exit;
        dialog.sizeOfText = 60;
        // The InventoryMenu, PhoneMenu, QuestionBox and HackatronMenu set here are the fields that
        // Player reads through GameUIManager.Instance.
        GameUIManager m = ui.AddComponent<GameUIManager>();
        m.HelpMenuBtn = Button("GameUIHelpBtn", ui);
        m.InventoryBtn = Button("InventoryBtn", ui);
        m.MainMenu = menu; m.PlayerMenu = pl; m.HelpMenu = help; m.InventoryMenu = inv;
        m.QuestionBox = qb; m.PhoneMenu = pm; m.HackatronMenu = hm;
        return Live(ui);
    }

    static void BuildWorld(string scene)
    {
        // InstanceWorldItems is tagged with its own name, as is every door and spawn root below.
        Go("InstanceWorldItems", null, "InstanceWorldItems");
        GameObject mainCamera = Go("MainCamera", null, "MainCamera", 0, -10, 10);
        Go("PlayerCamera", null, "PlayerCamera", 0, -10, 10);
        // doors holds the target names of mappings that leave this scene, and spawns those of
        // mappings that arrive in it. A name in both lists gets both the door trigger and the
        // spawn point.
        List<string> doors = SceneChanger.sceneMapping.Where(m => m.previousScene == scene).Select(m => m.previousTarget).ToList();
        List<string> spawns = SceneChanger.sceneMapping.Where(m => m.currentScene == scene).Select(m => m.currentTarget).ToList();
        int i = 0;
        foreach (string n in doors.Concat(spawns).Distinct())
        {
            // Each root is tagged with its own name and placed in a row at z 80. The first is at x
            // -90, the second at -81 and the third at -72.
            GameObject d = Go(n, null, n, -90 + 9 * i++, 80);
            if (doors.Contains(n)) { d.AddComponent<BoxCollider>(); d.AddComponent<OuterDoorTrigger>(); }
            // SpawnEnter sits 4 back on z from its root.
            if (spawns.Contains(n)) Go("SpawnEnter", d, null, 0, -4);
        }
        if (scene == "GameMain") BuildCampus(mainCamera);
        if (scene == "bldg_10_floor_1_scene") BuildOffice();
        // This one Live also activates the roots that BuildCampus and BuildOffice made, since they
        // only call Go.
        Live();
    }

    static void Path(string name, params float[] xz)
    {
        GameObject path = Go(name);
        // xz holds x, z pairs. Path("P", 25, 20, 35, 20) makes Waypoint1 at (25, 0, 20) and
        // Waypoint2 at (35, 0, 20). Player.GeneratePath later reads them back by the path's name,
        // in child order.
        for (int i = 0; i < xz.Length; i += 2) Go("Waypoint" + (i / 2 + 1), path, null, xz[i], xz[i + 1]);
    }

    static void BuildCampus(GameObject mainCamera)
    {
        GameOverManager over = Go("GameOverManager", null, "GameOverManager").AddComponent<GameOverManager>();
        over.MainCamera = mainCamera;
        // The game-over camera and view start hidden. The MainCamera made in BuildWorld is handed
        // to GameOverManager.
        over.GameOverCamera = Go("GameOverCamera", over.gameObject, null, 0, -10, 10);
        over.GameOverCamera.SetActive(false);
        over.GameOverView = Text("GameOverView", over.gameObject, "GAME OVER").gameObject;
        over.GameOverView.SetActive(false);

        GameObject gsoc = Go("GsocCharacter", null, null, 30, -30);
        gsoc.AddComponent<BoxCollider>();
        gsoc.AddComponent<Rigidbody>();
        gsoc.AddComponent<Animator>();
        NpcMovement still = gsoc.AddComponent<NpcMovement>();
        still.path = new List<Vector3>();
        // This character gets an empty path and isStationary, unlike the person prefabs, which get
        // a wait time.
        still.isStationary = true;
        gsoc.AddComponent<GsocCharacter>();

        GameObject badgeGiver = Go("GsocBadge", null, null, 40, -30);
        badgeGiver.AddComponent<BoxCollider>();
        badgeGiver.AddComponent<Animator>();
        GsocBadge gb = badgeGiver.AddComponent<GsocBadge>();
        // The badge giver gets the badge prefab and a spawn point 3 ahead of it on z.
        gb.BadgeSpawnPoint = Go("BadgeSpawnPoint", badgeGiver, null, 0, 3).transform;
        gb.badgePrefab = badge;

        GameObject device = Go("Hacktron", null, "Hacktron", 0, -40);
        device.AddComponent<BoxCollider>();
        HackatronTrigger ht = device.AddComponent<HackatronTrigger>();
        // HackatronTrigger here, and DeskTrigger in BuildOffice, each get a FollowTarget 1 above
        // the object. Each also gets an inactive virtual camera, passed both as the component and
        // as its object.
        ht.FollowTarget = Go("FollowTarget", device, null, 0, 0, 1f);
        ht.cinemachineCamera = Cam("HacktronCam", device);
        ht.VirtualCamera = ht.cinemachineCamera.gameObject;

        GameObject sign = Go("Sign", null, null, -30, -30);
        sign.AddComponent<BoxCollider>();
        sign.AddComponent<DialogTrigger>().dialogContent = "Welcome to the campus! Flags hide in the buildings, on phones and at desks. " +
            "Press C to pick things up, Return to talk or use a desk, and open the Hacktron to see your flags.";

        GameObject security = Go("SecurityDoor", null, null, -40, -40);
        security.AddComponent<BoxCollider>();
        SecurityDoor sd = security.AddComponent<SecurityDoor>();
        sd.securityBlocker = Text("SecurityBlocker", security, "The security door is locked.").gameObject;
        sd.dialogContent = "Staff only: show a badge to open this door.";

        GameObject door = Go("Door", null, null, -50, -40);
        door.AddComponent<BoxCollider>();
        // The Animator is added and assigned to the DoorTrigger in the same statement.
        door.AddComponent<DoorTrigger>()._animator = door.AddComponent<Animator>();

        // These four waypoints form a 10 by 10 square from (25, 20) to (35, 30) on x and z.
        Path("ZuckPath", 25, 20, 35, 20, 35, 30, 25, 30);
    }

    static void BuildOffice()
    {
        Path("NpcPath", -3, 3, -8, 3, -8, 8, -3, 8);
        GameObject desk = Go("Desk1", null, null, 10, -10);
        desk.AddComponent<BoxCollider>();
        DeskTrigger dt = desk.AddComponent<DeskTrigger>();
        dt.ZoneLabel = "Desk1";
        dt.FollowTarget = Go("FollowTarget", desk, null, 0, 0, 1f);
        dt.cinemachineCamera = Cam("DeskCam", desk);
        dt.VirtualCamera = dt.cinemachineCamera.gameObject;

        // ComputerUI is a root of its own, not a child of the desk. The ComputerUIManager on it is
        // what Player.DeskTrigger finds with FindObjectOfType.
        GameObject pc = dt.ComputerUIMenu = Go("ComputerUI");
        Text("ComputerTitle", pc, "Computer");
        ComputerUIManager cm = pc.AddComponent<ComputerUIManager>();
        // The computer panel shares the desk's virtual camera object.
        cm.VirtualCamera = dt.VirtualCamera;
        cm.EmailOpenBtn = Button("EmailOpenBtn", pc);
        cm.TerminalOpenBtn = Button("TerminalOpenBtn", pc);
        cm.PopupOpenBtn = Button("PopupOpenBtn", pc);
        cm.ExitBtn = Button("ComputerExitBtn", pc);

        GameObject e = cm.EmailMenu = Panel("EmailMenu", pc, "Email");
        EmailUIManager em = e.AddComponent<EmailUIManager>();
        em.FromText = Text("EmailFrom", e);
        em.SubjectText = Text("EmailSubject", e);
        em.BodyText = Text("EmailBody", e);
        em.LinkText = Text("EmailLink", e);
        em.PopupText1 = Text("EmailPopup1", e);
        em.PopupText2 = Text("EmailPopup2", e);
        em.ResultContent = Text("EmailResult", e);
        em.IgnoreBtn = Button("EmailIgnoreBtn", e);
        em.ReportBtn = Button("EmailReportBtn", e);
        em.ExitBtn = Button("EmailExitBtn", e);

        GameObject t = cm.TerminalMenu = Panel("TerminalMenu", pc, "Terminal: decode the cipher");
        TerminalUIManager tm = t.AddComponent<TerminalUIManager>();
        tm.BodyText = Text("TerminalCipher", t);
        tm.InputText = Go("TerminalInput", t).AddComponent<InputField>();
        tm.ResultContent = Text("TerminalResult", t);
        tm.ReportBtn = Button("TerminalReportBtn", t);
        tm.ExitBtn = Button("TerminalExitBtn", t);

        GameObject l = cm.PopupMenu = Panel("PopupMenu", pc, "Login: choose the password");
        PopupUIManager lm = l.AddComponent<PopupUIManager>();
        // The login popup and the JelloMenu panel both point back at the computer manager.
        lm.computerUIManager = cm;
        // This is the control that the choose command sets by option index.
        lm.dropDown = Go("PasswordDropdown", l).AddComponent<Dropdown>();
        lm.SubmitBtn = Button("PopupSubmitBtn", l);
        lm.ExitBtn = Button("PopupExitBtn", l);

        GameObject j = cm.JelloMenu = Panel("JelloMenu", pc, "Jello");
        JelloUIManager jm = j.AddComponent<JelloUIManager>();
        jm.computerUIManager = cm;
        jm.SubmitBtn = Button("JelloSubmitBtn", j);
        jm.ExitBtn = Button("JelloExitBtn", j);
    }
}
