// The scenes, built in code as Unity would load them from their scene files: game objects with
// the game's own components and their fields set as a level designer would. Art is blank
// placeholders: sprites and audio clips with a name (and a length).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static class Scenes
    {
        /// <summary>
        /// These layer numbers are used both as the layer of solids and as bits in the player's
        /// mask, where (1 &lt;&lt; 8) | (1 &lt;&lt; 9) is 768.
        /// </summary>
        public const int GroundLayer = 8, WallLayer = 9;

        /// <summary>
        /// The order matters: boss i gets the scene number i + 5, and each boss scene exits to the
        /// next boss in this array.
        /// </summary>
        public static readonly string[] Bosses =
            { "BabyMoon", "ElectricMendoza", "Hubbo", "IceAndFire", "Lunifer", "Megalomania", "NoIpi", "RazorClaw", "TheClaw" };

        /// <summary>
        /// This builds 16 names: 4 fixed, 9 numbered bosses and 3 more. For example, BabyMoon at
        /// index 0 becomes "05BabyMoon" and TheClaw at index 8 becomes "13TheClaw". Program uses
        /// Names[0] as its default scene.
        /// </summary>
        public static readonly string[] Names = new[] { "01Splash", "02Main Menu", "03StoryBeginsCutscenes0a", "04Level1" }
            .Concat(Bosses.Select((b, i) => (i + 5).ToString("00") + b))
            .Concat(new[] { "97Backdoor", "98SceneLoader", "ZGameOver" }).ToArray();

        // Assets are shared by every scene, as in a project.
        static readonly AudioClip MenuMusic = Clip("menu-music", 120), StoryMusic = Clip("story-music", 120),
            LevelMusic = Clip("level-music", 120), CoinSound = Clip("coin"), LifeUp = Clip("life-up"),
            Welcome = Clip("welcome"), JumpSound = Clip("jump"), AttackSound = Clip("attack"), Hurt = Clip("hurt"),
            Death = Clip("death"), Idle = Clip("idle"), Fell = Clip("fell"), EnemyDeath = Clip("enemy-death"),
            BossHit = Clip("boss-hit"), ExitSound = Clip("exit-fanfare", 3), Winner = Clip("winner"), Wind = Clip("wind", 30);

        /// <summary>
        /// One spike settings asset with damage 3 is shared by every KillPlayer that uses it.
        /// </summary>
        static readonly SpikeSettings Spikes = Asset<SpikeSettings>(s => s.Damage = 3);

        public static void Register()
        {
            Host.AddScene("01Splash", Splash);
            Host.AddScene("02Main Menu", MainMenu);
            Host.AddScene("03StoryBeginsCutscenes0a", Story);
            Host.AddScene("04Level1", FirstLevel);
            for (int i = 0; i < Bosses.Length; i++)
            {
                // Names[i + 4] is this boss's own scene, since four names come first, and Names[i
                // + 5] is the next one. For i = 0 this gives "05BabyMoon" exiting to
                // "06ElectricMendoza"; for i = 8, TheClaw returns to "02Main Menu". boss and next
                // are declared inside the loop, so each lambda captures its own values rather than
                // the shared i.
                string boss = Bosses[i], next = i + 1 < Bosses.Length ? Names[i + 5] : "02Main Menu";
                Host.AddScene(Names[i + 4], () => BossScene(boss, next));
            }
            Host.AddScene("97Backdoor", Backdoor);
            // The SceneLoader scene holds only one object with a SceneLoader component.
            Host.AddScene("98SceneLoader", () => Add<SceneLoader>(Obj("SceneLoader")));
            Host.AddScene("ZGameOver", GameOver);
        }

        // ---- helpers ----

        /// <summary>Sets fields by name, private ones included, as the inspector does.</summary>
        public static T Set<T>(T target, params object[] fieldsAndValues)
        {
            // The arguments come in name, value pairs. An odd count throws
            // IndexOutOfRangeException when reading the value for the last name.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                FieldInfo field = null;
                // DeclaredOnly is applied at each level while walking up BaseType, so private
                // fields declared in base classes are found too. When names are shadowed, the most
                // derived declaration wins.
                for (var t = target.GetType(); field == null && t != null; t = t.BaseType)
                    field = t.GetField((string)fieldsAndValues[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // An unknown field name throws with the type and the name, so a field name that
                // does not match fails when the scene is built.
                if (field == null) throw new MissingFieldException(target.GetType().Name, (string)fieldsAndValues[i]);
                // SetValue needs a value of the field's own type. This is why callers pass 3f and
                // 0f rather than 3 and 0 to float fields.
                field.SetValue(target, fieldsAndValues[i + 1]);
            }
            return target;
        }

        static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }
        static Sprite Art(string name) { return new Sprite { name = name }; }

        static T Asset<T>(Action<T> setup) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            setup(asset);
            return asset;
        }

        /// <summary>
        /// worldPositionStays is false, and localPosition is set afterwards, so x and y are
        /// relative to the parent. A null parent leaves the object at the root.
        /// </summary>
        static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }

        static T Add<T>(GameObject go, params object[] fieldsAndValues) where T : Component
        {
            return Set(go.AddComponent<T>(), fieldsAndValues);
        }

        static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetY = 0)
        {
            // The offset moves the box only vertically. Callers pass half the height to put the
            // bottom edge at the object's origin.
            return Add<BoxCollider2D>(go, "size", new Vector2(width, height), "offset", new Vector2(0, offsetY), "isTrigger", trigger);
        }

        /// <summary>
        /// The solid is placed from its edges. For Ground from -10 to 88 and from 0 to -1, the
        /// center is (39, -0.5) and the size is 98 by 1.
        /// </summary>
        static GameObject Solid(string name, float left, float right, float top, float bottom, int layer)
        {
            var go = Obj(name, (left + right) / 2, (top + bottom) / 2);
            go.layer = layer;
            Box(go, right - left, top - bottom);
            return go;
        }

        /// <summary>
        /// A null click adds no listener, which lets callers attach one later from a component they
        /// add to the button itself.
        /// </summary>
        static Button Btn(string name, Transform parent, UnityAction click)
        {
            var go = Obj(name, 0, 0, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (click != null) button.onClick.AddListener(click);
            return button;
        }

        static Text Label(string name, Transform parent, string text)
        {
            return Add<Text>(Obj(name, 0, 0, parent), "text", text);
        }

        /// <summary>
        /// The two child labels start empty and are handed to UIText as Normal and Shadow, while
        /// UIText itself gets the text.
        /// </summary>
        static UIText LabelWithShadow(string name, Transform parent, string text)
        {
            var go = Obj(name, 0, 0, parent);
            return Add<UIText>(go, "text", text, "Normal", Label("Normal", go.transform, ""), "Shadow", Label("Shadow", go.transform, ""));
        }

        static SoundTrack Music(AudioClip clip)
        {
            var go = Obj("Music");
            // The source loops but does not play on awake, so Program's playing list shows this
            // music only once something starts it.
            Set(go.AddComponent<AudioSource>(), "clip", clip, "loop", true, "playOnAwake", false);
            return go.AddComponent<SoundTrack>();
        }

        /// <summary>
        /// EventSystem, EmptyGraphic and GoToSceneOnTouch sit on one object, whose scene name is
        /// the destination of a touch.
        /// </summary>
        static void TouchArea(string scene)
        {
            var go = Obj("TouchArea");
            go.AddComponent<EventSystem>();
            go.AddComponent<EmptyGraphic>();
            Add<GoToSceneOnTouch>(go, "SceneName", scene);
        }

        /// <summary>
        /// The holder is inactive, so every template under it stays out of FindObjectsOfType and
        /// the screen. Builders copy from it instead.
        /// </summary>
        static Transform Prefabs()
        {
            var holder = Obj("Prefabs");
            holder.SetActive(false);
            return holder.transform;
        }

        // ---- menus ----

        static void Splash()
        {
            // The splash leaves for the main menu after 3 seconds, or earlier on a touch through
            // TouchArea.
            Add<GoToSceneAfterSeconds>(Obj("Splash"), "SceneName", "02Main Menu", "Seconds", 3f);
            TouchArea("02Main Menu");
            var logo = Obj("Logo");
            Add<Image>(logo, "sprite", Art("logo"));
            Add<ImageFader>(logo, "Duration", 1f);
            logo.AddComponent<LoopFader>();
            Music(MenuMusic);
        }

        static void MainMenu()
        {
            Obj("EveryplayRecording").AddComponent<EveryplayRecording>();
            var canvas = Obj("Canvas").transform;
            var menu = Obj("Menu", 0, 0, canvas).AddComponent<MainMenuController>();
            LabelWithShadow("Title", canvas, "Main Menu");
            var newGame = Btn("NewGameBtn", canvas, menu.NewGame);
            var continueGame = Btn("ContinueBtn", canvas, menu.Continue);
            Btn("OptionsBtn", canvas, menu.ShowOptionsDialog);
            var backDoor = Btn("BackDoorBtn", canvas, null);
            // The back-door button is made with no listener. A GoToScene is then added on its own
            // object, and that component's Load becomes the click.
            backDoor.onClick.AddListener(Add<GoToScene>(backDoor.gameObject, "SceneName", "97Backdoor").Load);
            var everyplay = Btn("EveryPlayButton", canvas, menu.ShowEveryplayDialog);

            var dialog = Obj("Dialog", 0, 0, canvas);
            dialog.AddComponent<ToFront>();
            Label("DialogText", dialog.transform, "Override the saved game?");
            Btn("YesBtn", dialog.transform, menu.OverrideSavedGame);
            Btn("NoBtn", dialog.transform, menu.CancelSaveDialog);

            var options = Obj("OptionsDialog", 0, 0, canvas);
            options.AddComponent<ToFront>();
            Label("OptionsText", options.transform, "Options");
            Btn("MusicBtn", options.transform, menu.Music);
            Btn("WebBtn", options.transform, menu.OpenWebPage);
            Btn("CloseOptionsBtn", options.transform, menu.CancelOptionsDialog);

            var everyplayDialog = Obj("EveryplayDialog", 0, 0, canvas);
            everyplayDialog.AddComponent<ToFront>();
            var settings = everyplayDialog.AddComponent<EveryplayMainMenuController>();
            var d = everyplayDialog.transform;
            Label("EveryplayText", d, "Record your games?");
            var faceCam = Obj("FaceCamPanel", 0, 0, d);
            // Each button and panel is created inside the argument list and stored straight into
            // the dialog's fields. The button lambdas use settings, which is assigned on the line
            // before.
            Set(settings,
                "recordingEnabledYesButton", Btn("RecordingYesBtn", d, () => settings.SetRecording(true)),
                "recordingEnabledNoButton", Btn("RecordingNoBtn", d, () => settings.SetRecording(false)),
                "recordingEnabledYesPanel", Label("RecordingOn", d, "Recording on").gameObject,
                "recordingEnabledNoPanel", Label("RecordingOff", d, "Recording off").gameObject,
                "facecCamPanel", faceCam,
                "facecamEnabledYesButton", Btn("FaceCamYesBtn", faceCam.transform, () => settings.SetFaceCam(true)),
                "facecamEnabledNoButton", Btn("FaceCamNoBtn", faceCam.transform, () => settings.SetFaceCam(false)),
                "facecamEnabledYesPanel", Label("FaceCamOn", faceCam.transform, "Face cam on").gameObject,
                "facecamEnabledNoPanel", Label("FaceCamOff", faceCam.transform, "Face cam off").gameObject);
            Btn("CloseEveryplayBtn", d, menu.CancelEveryplayDialog);

            // The menu's fields are filled last, because the dialogs they point to are built after
            // the menu component.
            Set(menu, "NewGameBtn", newGame, "ContinueBtn", continueGame, "BackDoorBtn", backDoor, "Dialog", dialog,
                "EveryPlayButton", everyplay, "EveryplayDialog", everyplayDialog, "OptionsDialog", options);
            Obj("DeletePersistentGameplayData").AddComponent<DeletePersistentGameplayData>();
            Music(MenuMusic);
            // The FPS counter is a child of the DevelopmentOnly object, so it goes wherever that
            // object goes.
            var development = Obj("DevelopmentOnly", 0, 0, canvas);
            development.AddComponent<DevelopmentBuildObject>();
            var fps = Obj("FPSCounter", 0, 0, development.transform);
            fps.AddComponent<Text>();
            fps.AddComponent<FPSCounter>();
        }

        static void Backdoor()
        {
            // The button template sits under an inactive holder. Its GoToScene is added first so
            // it can be given to BackdoorButton and also serve as the click listener.
            var prefab = Obj("BackdoorButton", 0, 0, Prefabs());
            var load = prefab.AddComponent<GoToScene>();
            Add<BackdoorButton>(prefab, "Text", prefab.AddComponent<Text>(), "SeceneToLoad", load);
            prefab.AddComponent<Image>();
            prefab.AddComponent<Button>().onClick.AddListener(load.Load);

            var canvas = Obj("Canvas").transform;
            var list = Obj("Backdoor", 0, 0, canvas);
            // ToArray hands ReadSceneNames its own copy of Names, so changes made through the
            // component do not reach the shared array.
            Add<Backdoor>(list, "SceneList", Add<ReadSceneNames>(list, "scenes", Names.ToArray()),
                "Prefab", prefab.GetComponent<BackdoorButton>(), "Scrollbar", Obj("Scrollbar", 0, 0, canvas).AddComponent<Scrollbar>());
        }

        static void Story()
        {
            Obj("SaveLastSceneLoaded").AddComponent<SaveLastSceneLoaded>();
            // SetNumberOfLives is given IfLessThanEnabled set to true.
            Add<SetNumberOfLives>(Obj("SetNumberOfLives"), "IfLessThanEnabled", true);
            var background = Obj("Background");
            background.AddComponent<MeshRenderer>();
            Add<ScrollScript>(background, "speed", 0.1f);
            Add<MeshRendererOrder>(background, "_orderInLayer", -5);
            Music(StoryMusic);
            // The story moves on to level 1 after 5 seconds, or earlier on a touch.
            Add<GoToSceneAfterSeconds>(Obj("Story"), "SceneName", "04Level1", "Seconds", 5f);
            TouchArea("04Level1");
        }

        static void GameOver()
        {
            Obj("DeletePersistentGameplayData").AddComponent<DeletePersistentGameplayData>();
            Label("GameOverText", Obj("Canvas").transform, "Game over");
            // Game over deletes the persistent gameplay data and returns to the main menu after 3
            // seconds.
            Add<GoToSceneAfterSeconds>(Obj("GameOver"), "SceneName", "02Main Menu", "Seconds", 3f);
        }

        // ---- levels ----

        /// <summary>
        /// What every level holds: the game master with its characters, camera and listener, the
        /// level manager, the start, the HUD with its buttons, music and the walls at both ends.
        /// </summary>
        static Transform CommonLevel(float left, float right, float startX)
        {
            // The inactive prefab holder is returned so each level can add its own templates, such
            // as effects and enemy shots.
            var prefabs = Prefabs();
            var effect = Obj("Effect", 0, 0, prefabs).transform;
            // The player shot template has no gravity, a 0.4 trigger box, and destroys itself
            // after 2 seconds.
            var shot = Obj("Shot", 0, 0, prefabs);
            shot.AddComponent<ShotScript>();
            shot.AddComponent<MoveScript>();
            Add<Rigidbody2D>(shot, "gravityScale", 0f);
            Box(shot, 0.4f, 0.4f, true);
            Add<Destroy>(shot, "destroyTime", 2f);
            // ToArray builds the three characters once. Without it, the lazy Select would build
            // new characters each time the sequence is read, and it is read twice below. All three
            // share one shot template and one effect.
            var characters = new[] { "HeroA", "HeroB", "HeroC" }.Select(n => Player(n, prefabs, shot.GetComponent<ShotScript>(), effect)).ToArray();

            // The camera and listener are templates under the inactive holder, handed to
            // GameMaster. The camera offset is (0, 2, -10) from what it follows.
            var camera = Obj("MainCamera", 0, 0, prefabs);
            camera.tag = "MainCamera";
            Add<FollowObject>(camera, "Offset", new Vector3(0, 2, -10));
            camera.AddComponent<Camera>();
            var listener = Obj("Listener", 0, 0, prefabs);
            listener.AddComponent<FollowObject>();
            listener.AddComponent<AudioListener>();

            var master = Obj("GameMaster");
            Add<GameMaster>(master, "CameraPrefab", camera.GetComponent<FollowObject>(), "ListenerPrefab", listener.GetComponent<FollowObject>(), "LifeUpClip", LifeUp);
            // ControllableCharacters is read from the game master object right after GameMaster is
            // added to it.
            Set(master.GetComponent<ControllableCharacters>(), "ControllableCharacterPrefabs", characters);
            // The level manager starts with Checkpoint0 at the start x.
            Add<LevelManager>(Obj("LevelManager"), "currentCheckpoint", Checkpoint("Checkpoint0", startX));
            Obj("StartPosition", startX, 0).AddComponent<StartPosition>();
            Obj("SaveLastSceneLoaded").AddComponent<SaveLastSceneLoaded>();

            var hud = Obj("HUD").transform;
            Add<ScoreController>(Obj("Score", 0, 0, hud), "ScoreText", LabelWithShadow("ScoreText", hud, "0"));
            var icons = Obj("HitPoints", 0, 0, hud).transform;
            // Ten hit point icons, HP1 to HP10, are built. There is one thumbnail sprite per
            // character, in character order; for example, HeroA gets "HeroA-thumbnail".
            Add<HealthbarController>(Obj("Healthbar", 0, 0, hud), "PlayerThumbnailImage", Obj("Thumbnail", 0, 0, hud).AddComponent<Image>(),
                "CurrentHitpoints", Enumerable.Range(1, 10).Select(i => Obj("HP" + i, 0, 0, icons).AddComponent<Image>()).ToArray(),
                "PlayerThumbnails", characters.Select(c => Art(c.name + "-thumbnail")).ToArray());
            var lives = Obj("Lives", 0, 0, hud);
            // Five life icons are built. Program's HUD line counts the ones that are active.
            Add<LivesController>(lives, "Icons", Enumerable.Range(1, 5).Select(i => Obj("Life" + i, 0, 0, lives.transform)).ToArray());
            Obj("PauseController").AddComponent<PauseController>();
            var input = Obj("Input", 0, 0, hud).AddComponent<InputController>();
            var pause = Obj("PauseDialog", 0, 0, hud);
            Label("PauseText", pause.transform, "Paused");
            var panel = Obj("EveryplayPanel", 0, 0, hud);
            Btn("EveryplayBtn", panel.transform, input.ShowEveryPlayDialog);
            var recDialog = Obj("EveryPlayDialog", 0, 0, hud);
            Label("EveryPlayDialogText", recDialog.transform, "Everyplay");
            Btn("CloseRecBtn", recDialog.transform, input.HideEveryPlayDialog);
            // The input controller's fields are set after its dialogs exist; the HUD buttons below
            // call its methods.
            Set(input, "SuccessMsg", Label("SuccessMsg", hud, "Well done! Jump to go on").gameObject,
                "FailMsg", Label("FailMsg", hud, "Save every captive first").gameObject, "PauseDialog", pause,
                "EveryplayPanel", panel, "RecIndicator", Label("RecIndicator", hud, "REC").gameObject, "EveryPlayDialog", recDialog);
            Btn("Left", hud, () => input.MoveLeft());
            Btn("Right", hud, () => input.MoveRight());
            Btn("Stop", hud, input.StopMoving);
            Btn("Jump", hud, input.Jump);
            Btn("Shoot", hud, input.Shoot);
            Btn("Pause", hud, input.TogglePause);
            Btn("Exit", hud, input.Exit);
            Obj("Captives").AddComponent<SlavesController>();
            Add<SlaveCounterController>(Obj("CaptiveCounter", 0, 0, hud), "CounterText", LabelWithShadow("CaptiveText", hud, ""));
            Music(LevelMusic);

            // Each wall is one unit wide just outside a limit and runs from y -1 to 20. For
            // example, in level 1 the left wall spans -11 to -10.
            Solid("WallLeft", left - 1, left, 20, -1, WallLayer);
            Solid("WallRight", right, right + 1, 20, -1, WallLayer);
            return prefabs;
        }

        static GameObject Exit(float x, string nextLevel)
        {
            // The exit's trigger box is 2 by 3 with offset 1.5, so it runs from y 0 to 3 above
            // ground level. Its fanfare does not play on awake.
            var exit = Obj("Exit", x, 0);
            Add<EndLevelScript>(exit, "nextLevel", nextLevel);
            Set(exit.AddComponent<AudioSource>(), "clip", ExitSound, "playOnAwake", false);
            Box(exit, 2, 3, true, 1.5f);
            return exit;
        }

        static PlayerControllerTouch Player(string name, Transform prefabs, ShotScript shot, Transform effect)
        {
            var go = Obj(name, 0, 0, prefabs);
            go.tag = "Player";
            // The mask takes the ground and wall layers, which is 768.
            var player = Add<PlayerControllerTouch>(go, "speed", 5f, "playerMask", (LayerMask)((1 << GroundLayer) | (1 << WallLayer)));
            go.AddComponent<Flicker>();
            // The 2D box and the 3D box have the same shape, 0.8 by 1.6, raised by 0.8 so the feet
            // are at the object's origin.
            Box(go, 0.8f, 1.6f, false, 0.8f);
            Add<BoxCollider>(go, "center", new Vector3(0, 0.8f), "size", new Vector3(0.8f, 1.6f, 1));
            Add<MaxFall>(go, "MinY", -20f);
            // PlayerHealth, PlayerAudio and WeaponScript are fetched from the object right after
            // PlayerControllerTouch is added to it.
            Set(go.GetComponent<PlayerHealth>(), "Effect", effect);
            Set(go.GetComponent<PlayerAudio>(), "WelcomeSound", Welcome, "JumpSound", JumpSound, "AttackSound", AttackSound,
                "HurtSound", Hurt, "DeathSound", Death, "IdleSound", Idle, "FellSound", Fell);
            // The tag_ground child sits 0.1 below the feet.
            Obj("tag_ground", 0, -0.1f, go.transform);
            // The fire points are 0.9 to each side at height 1, and both use the shared shot
            // template.
            Set(go.GetComponent<WeaponScript>(), "shotPrefab", shot,
                "LeftFirePoint", Obj("LeftFirePoint", -0.9f, 1, go.transform).transform,
                "RightFirePoint", Obj("RightFirePoint", 0.9f, 1, go.transform).transform);
            return player;
        }

        static GameObject Checkpoint(string name, float x)
        {
            // The checkpoint is a 1 by 3 trigger standing on ground level.
            var go = Obj(name, x, 0);
            go.AddComponent<Checkpoints>();
            Box(go, 1, 3, true, 1.5f);
            return go;
        }

        static T Pickup<T>(string name, float x, Transform effect, int value, params object[] fields) where T : Collectables
        {
            var go = Obj(name, x, 0.5f);
            Box(go, 0.6f, 0.6f, true);
            // The extra fields are set after the common ones, so a caller can override coinValue
            // or the sound.
            return Set(Add<T>(go, "itemSoundClip", CoinSound, "coinEffect", effect, "coinValue", value), fields);
        }

        static SimpleEnemyScript Enemy(string name, float x, Transform parent, Transform effect)
        {
            var go = Obj(name, x, 0, parent);
            go.AddComponent<Rigidbody2D>();
            Box(go, 1, 1, false, 0.5f);
            go.AddComponent<EnemyHealthScript>();
            // The sight line runs from (0, 0.5) to (0.8, 0.5) in local space and detects only the
            // wall layer.
            return Add<SimpleEnemyScript>(go, "sightStart", Obj("SightStart", 0, 0.5f, go.transform).transform,
                "sightEnd", Obj("SightEnd", 0.8f, 0.5f, go.transform).transform, "detectWhat", (LayerMask)(1 << WallLayer),
                "coinEffect", effect, "DeathSoundClip", EnemyDeath);
        }

        static void FirstLevel()
        {
            // Level 1 runs from -10 to 112 and starts at 0; its exit at 105 leads to "05BabyMoon".
            var prefabs = CommonLevel(-10, 112, 0);
            Exit(105, "05" + Bosses[0]);
            var effect = Obj("CoinEffect", 0, 0, prefabs).transform;
            // The two ground pieces leave a gap from 88 to 94.
            Solid("Ground", -10, 88, 0, -1, GroundLayer);
            Solid("Ground2", 94, 112, 0, -1, GroundLayer);
            // Three coins at x 3, 4 and 5 are each worth 10.
            for (int i = 1; i <= 3; i++) Pickup<Collectables>("Coin" + i, 2 + i, effect, 10);
            Pickup<CollectableHealth>("Health", 7, effect, 0);
            Pickup<CollectableLife>("ExtraLife", 9, effect, 0);
            var coin3D = Obj("CoinPickup", 11, 0.5f);
            Add<CoinPickup>(coin3D, "coinEffect", effect, "coinValue", 5);
            // This coin uses a 3D trigger box, unlike the 2D pickups.
            Add<BoxCollider>(coin3D, "isTrigger", true, "size", new Vector3(0.6f, 0.6f, 1));
            Checkpoint("Checkpoint1", 14);
            Solid("WallA", 18, 19, 1, 0, WallLayer);
            Enemy("Enemy", 24, null, effect);
            Solid("WallB", 30, 31, 1, 0, WallLayer);
            var spikes = Obj("Spikes", 34, 0);
            Add<KillPlayer>(spikes, "Settings", Spikes);
            Box(spikes, 1, 0.5f, true, 0.25f);
            var moving = Obj("MovingSpikes", 40, 0);
            moving.AddComponent<MovingSpikes>();
            Box(moving, 1, 0.5f, true, 0.25f);
            // The spawned enemy is a template under the inactive holder and destroys itself after
            // 4 seconds; the spawner at x 52 is given it.
            var spawned = Enemy("SpawnedEnemy", 0, prefabs, effect).gameObject;
            Add<Destroy>(spawned, "destroyTime", 4f);
            Add<Spawner>(Obj("Spawner", 52, 0), "enemies", new[] { spawned });
            var projectile = Obj("EnemyShot", 0, 0, prefabs);
            projectile.tag = "shooter"; // so the Destroy of an enemy it crosses leaves the enemy
            Add<ShotScript>(projectile, "isEnemyShot", true);
            Add<Rigidbody2D>(projectile, "gravityScale", 0f);
            Box(projectile, 0.4f, 0.4f, true);
            Add<Destroy>(projectile, "destroyTime", 3f);
            var shooterObj = Obj("Shooter", 60, 0.5f);
            shooterObj.tag = "shooter";
            // The shooter at x 60 fires the inactive EnemyShot template with speed factor 4 and
            // delay 2.
            Add<shooter>(shooterObj, "projectile", projectile, "speedFactor", 4f, "delay", 2f);
            var spin = Obj("Spin", 64, 3);
            Add<Rigidbody2D>(spin, "gravityScale", 0f);
            spin.AddComponent<Spin>();
            Checkpoint("Checkpoint2", 66);
            // The door is a wall at 70 to 71, six units high, with its trigger at x 68 just before
            // it.
            var door = Solid("Door", 70, 71, 6, 0, WallLayer);
            var trigger = Add<DoorTrigger>(Obj("DoorTrigger", 68, 0), "door", door.AddComponent<DoorScript>());
            Box(trigger.gameObject, 1, 2, true, 1);
            Pickup<Slave>("Captive1", 76, effect, 0);
            Pickup<Slave>("Captive2", 80, effect, 0);
            var layered = Obj("TriggeredAudio", 84, 0);
            Add<AudioSource>(layered, "clip", Wind, "playOnAwake", false);
            // The winner clip is set by assignment rather than through Set.
            layered.AddComponent<triggeredAudio>().winner = Winner;
            Box(layered, 1, 3, true, 1.5f);
            var jumpBox = Obj("PlayerAudioScript", 84, 0);
            Set(jumpBox.AddComponent<PlayerAudioScript>(), "Source", jumpBox.AddComponent<AudioSource>(), "jump", JumpSound);
            var fader = Obj("VolumeFader", 86, 0);
            Add<AudioSource>(fader, "clip", Wind, "loop", true);
            fader.AddComponent<VolumeFader>();
            Obj("Recorder").AddComponent<ForceStartRecording>();
            // The three gizmo objects sit at y 5 above the start, where the gizmos command can
            // draw them.
            var gizmo = Obj("Gizmo", 0, 5);
            gizmo.AddComponent<Gizmo>();
            Box(gizmo, 1, 1, true);
            Obj("PointGizmo", 2, 5).AddComponent<PointGizmo>();
            Obj("LineGizmo", 4, 5).AddComponent<LineGizmo>();
        }

        /// <summary>An arena with the boss between its limits, made for each boss alike.</summary>
        static void BossScene(string bossName, string nextLevel)
        {
            // Before the game master, so the characters take the hit points it resets.
            if (bossName == "Hubbo") Obj("ResetPersistentGameplayData").AddComponent<ResetPersistentGameplayData>();
            // The arena runs from -15 to 15 with the start at -8 and ground across its whole
            // width.
            var prefabs = CommonLevel(-15, 15, -8);
            Solid("Ground", -15, 15, 0, -1, GroundLayer);
            var effect = Obj("CoinEffect", 0, 0, prefabs).transform;
            var shotPrefab = Obj("BossShot", 0, 0, prefabs);
            // BabyMoon gets BossShotFollow and every other boss gets BossShot. Both then have
            // isEnemyShot set through Set, which finds the field by walking up base types.
            var shot = bossName == "BabyMoon" ? shotPrefab.AddComponent<BossShotFollow>() : shotPrefab.AddComponent<BossShot>();
            Set(shot, "isEnemyShot", true);
            Add<Rigidbody2D>(shotPrefab, "gravityScale", 0f);
            Box(shotPrefab, 0.4f, 0.4f, true);

            GameObject setup = null, block = null;
            if (bossName == "RazorClaw")
            {
                setup = Obj("Setup");
                // For RazorClaw, a full-height block at -13 to -12 stands behind the start at -8.
                block = Solid("Block", -13, -12, 20, -1, WallLayer);
                Label("BlockText", block.transform, "The way back is blocked");
            }
            var go = Obj(bossName, 5, 0);
            go.AddComponent<SkeletonAnimation>();
            if (bossName == "RazorClaw") go.AddComponent<BossShooter>();
            // Type.GetType with "Name, Game" looks the boss class up in the assembly named Game.
            // The result is added and cast to BossBase.
            var boss = (BossBase)go.AddComponent(Type.GetType(bossName + ", Game"));
            Box(go, 2, 3, false, 1.5f);
            // Lunifer gets 30 hit points and every other boss gets 20, set on the
            // EnemyHealthScript found after the boss component is added.
            Set(go.GetComponent<EnemyHealthScript>(), "hp", bossName == "Lunifer" ? 30 : 20);
            var defeated = Label("BossDefeated", Obj("Defeated").transform, bossName + " defeated!").gameObject;
            var exit = Exit(13, nextLevel);
            // The message and the exit at 13 are built active and then switched off; they are
            // handed to the boss as EnableObjects.
            defeated.SetActive(false);
            exit.SetActive(false);
            // The boss limits are -10 and 10, inside the walls.
            Set(boss, "LeftLimit", Obj("LeftLimit", -10, 0).transform, "RightLimit", Obj("RightLimit", 10, 0).transform,
                "HittedClips", new[] { BossHit }, "EnableObjects", new[] { defeated, exit }, "coinValue", 50,
                "coinEffect", effect, "DeathSoundClip", EnemyDeath);
            // The shooter is null unless a BossShooterBase is on the boss, so only this line
            // checks for it. The Megalomania and TheClaw cases set shooter fields too.
            var shooter = go.GetComponent<BossShooterBase>();
            var fireSource = Obj("FireSource", -1.5f, 2, go.transform).transform;
            if (shooter != null) Set(shooter, "ShotForce", 5f, "ShotPrefab", shot, "FireSource", fireSource);
            var punch = Obj("Attack", -1.5f, 0, go.transform);
            // The punch child sits at (-1.5, 0) with a 1 by 0.5 trigger; its damage is 2 and its
            // force 5.
            Add<BossPunch>(punch, "Settings", new BossPunch.BossPunchSettings { Damage = 2, PunchForce = 5 });
            Box(punch, 1, 0.5f, true, 0.25f);

            // One ShotSettings instance, from 1 to 3 shots with a 0.3 delay, is shared by every
            // shots field below.
            var shots = new ShotSettings { min = 1, max = 3, delay = 0.3f };
            var height = Obj("HeightLimit", 0, 3).transform;
            switch (bossName)
            {
                case "BabyMoon":
                    Set(boss, "HeightLimit", height, "Shots", shots, "DPSShots", shots);
                    break;
                case "ElectricMendoza":
                    // ElectricMendoza gets gravity 5.8, a fly force of 300 and a route through
                    // three points above the arena.
                    go.GetComponent<Rigidbody2D>().gravityScale = 5.8f;
                    var route = Obj("Waypoints");
                    var points = new[] { Obj("Point1", 8, 4), Obj("Point2", 0, 6), Obj("Point3", -8, 4) }.Select(p => p.transform).ToArray();
                    Add<Waypoints>(route, "Points", points);
                    Set(boss, "waypoints", route.GetComponent<Waypoints>(), "Shots", shots, "FlyForce", 300f);
                    break;
                case "Hubbo":
                    Set(boss, "Attack1Range", Obj("Attack1Range", 1.5f, 2, go.transform).transform,
                        "Attack3Range", Obj("Attack3Range", 4, 0, go.transform).transform, "Shots", shots);
                    // Hubbo's scene also gets a TestBossObj object.
                    Obj("TestBossObj").AddComponent<TestBossObj>();
                    break;
                case "IceAndFire":
                    Set(boss, "HeightLimit", height, "Attack3Range", Obj("Attack3Range", 3, 0, go.transform).transform,
                        "Shots", shots, "FlyForce", 600f);
                    break;
                case "Lunifer":
                    Set(boss, "Shots", shots);
                    break;
                case "Megalomania":
                    Set(shooter, "FireTarget", Obj("FireTarget", 0, 4).transform);
                    Set(boss, "UnderHook", Obj("UnderHook", 0, 0).transform, "Hook", Obj("Hook", 0, 6).transform,
                        "FireSource", fireSource, "Range", Obj("Range", 3, 0, go.transform).transform,
                        "Colliders", new Collider2D[] { go.GetComponent<BoxCollider2D>() },
                        "AtHookShots", shots, "ForceShots", shots, "AtLimitShots", shots);
                    break;
                case "NoIpi":
                    Set(boss, "Range", Obj("Range", 3, 0, go.transform).transform, "ChargeForce", 20f);
                    break;
                case "RazorClaw":
                    // The alternate shooter fires from its own transform at the boss origin, with
                    // force 8 and the same shot template.
                    var alt = Obj("AltShooter", 0, 0, go.transform).AddComponent<BossShooter>();
                    Set(alt, "ShotForce", 8f, "ShotPrefab", shot, "FireSource", alt.transform);
                    // SetupRazorClaw is given the block and the boss and becomes the only action
                    // of Setup. The trigger at x 0 receives the same instance.
                    var claw = Add<SetupRazorClaw>(setup, "Block", block, "RazorClaw", boss);
                    Add<Setup>(setup, "Actions", new SetupActionBase[] { claw });
                    Set(boss, "NormalShots", shots, "AltShots", shots, "AltShooter", alt, "Setup", claw);
                    var fight = Obj("RazorClawTrigger", 0, 0);
                    Box(fight, 1, 3, true, 1.5f);
                    Add<RazorClawTrigger>(fight, "Setup", claw);
                    break;
                case "TheClaw":
                    // TheClaw's shots fall with gravity 1 and are fired in direction (1, 1) with
                    // force 10.
                    shotPrefab.GetComponent<Rigidbody2D>().gravityScale = 1;
                    Set(shooter, "Direction", new Vector2(1, 1), "ShotForce", 10f);
                    Set(boss, "Shots", shots, "ChargeForce", 20f);
                    break;
            }
        }
    }
}
