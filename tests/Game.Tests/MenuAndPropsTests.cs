/*
 * These tests run game components inside the stub engine. Each scene is registered as a builder
 * callback, then loaded, and time is advanced with Step for one frame or Run for simulated
 * seconds. Each test then checks the active scene, object and component state, PlayerPrefs, the
 * engine log or recorded blits. The scene helpers always use the same component order, so each
 * test only adds the objects under test. Captured locals are filled in when a scene is built, not
 * when it is registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LitJson;
using LitJson.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using Blur = SuperBlur.RenderMode;

public class MenuAndPropsTests : EngineTest
{
    /// <summary>
    /// Registers a scene that always gets a SceneLoader first, then the caller's objects, then a
    /// SceneDeterminator last. The builder lambda runs on each load of that scene, not at
    /// registration.
    /// </summary>
    private static void Scene(string name, Action extra = null)
    {
        Engine.RegisterScene(name, () =>
        {
            Add<SceneLoader>("Loader");
            extra?.Invoke();
            Add<SceneDeterminator>("Scene");
        });
    }

    /// <summary>
    /// One Step after the load gives the new scene's components a frame to start before the caller
    /// asserts anything.
    /// </summary>
    private static void Load(string name)
    {
        Engine.LoadScene(name);
        Engine.Step();
    }

    [Fact]
    public void MenuOpensModesAndLoadsThroughTheLoadingScene()
    {
        // These stay null until the matching scene is built. The menu ones are set by
        // Load("Menu"). pause and paused are set only when GameSniper is reached later in the
        // test.
        GameObject modes = null, paused = null;
        Button play = null, training = null, vk = null;
        PauseController pause = null;
        Scene("Menu", () =>
        {
            Add<GameModeManager>("Modes", "GUI", modes = Panel("ModesGUI"));
            Add<PanelManager>("Panel", "Play", play = Add<Button>("Play"), "Training", training = Add<Button>("Training"), "VK", vk = Add<Button>("VK"));
        });
        Scene("LoadingScene", () => Add<AsyncSceneLoader>("Async"));
        Scene("GameSniper", () => pause = Add<PauseController>("Pause", "GUI", paused = Panel("PauseGUI")));
        Scene("Training");
        Scene("Bar");
        Load("Menu");

        // Play opens the modes panel. The VK button only leaves a line in the engine log.
        play.onClick.Invoke();
        Assert.True(modes.activeSelf);
        vk.onClick.Invoke();
        Assert.Contains("Application.OpenURL: https://vk.com/examplestudio", Engine.Log);
        training.onClick.Invoke();
        // Choosing training first switches to the loading scene: after 1.92 s LoadingScene is
        // active, and 0.2 s later (2.12 s in all) Training is active.
        Engine.Run(1.92f);
        Assert.Equal("LoadingScene", Engine.ActiveScene);
        Engine.Run(0.2f);
        Assert.Equal("Training", Engine.ActiveScene);

        SceneLoader.current.LoadMenu();
        Engine.Run(0.04f);
        // PlaySniper stores the target scene in PlayerPrefs "nextLevel" before any switch. The
        // scene itself is active only after 2.2 s more.
        GameModeManager.instance.PlaySniper();
        Assert.Equal("GameSniper", PlayerPrefs.GetString("nextLevel"));
        Engine.Run(2.2f);
        Assert.Equal("GameSniper", Engine.ActiveScene);

        // Pause zeroes Time.timeScale and shows the pause panel, and Continue undoes both.
        // LoadMenu from the paused state restores timeScale at once, while the scene change takes
        // one more frame.
        pause.Pause();
        Assert.Equal((0f, true), (Time.timeScale, paused.activeSelf));
        pause.Continue();
        Assert.Equal((1f, false), (Time.timeScale, paused.activeSelf));
        pause.Pause();
        pause.LoadMenu();
        Assert.Equal(1f, Time.timeScale);
        Engine.Step();
        Assert.Equal("Menu", Engine.ActiveScene);
        SceneLoader.current.LoadBar();
        Engine.Step();
        Assert.Equal("Bar", Engine.ActiveScene);
    }

    [Fact]
    public void SettingsStoreSlidersAndSoundtrackFollowsScenes()
    {
        // Three separate clip instances, so Assert.Same can tell which soundtrack is playing.
        AudioClip menu = new AudioClip(), game = new AudioClip(), sniper = new AudioClip();
        // Collects the SoundtrackManager from every Menu build. After the second Menu load, the
        // first copy must remain the singleton and the second must be destroyed (Unity-style
        // null).
        List<SoundtrackManager> copies = new List<SoundtrackManager>();
        Settings settings = null;
        Slider sens = null, sound = null, music = null;
        // The load event comes from a Start that runs before the music's own Start.
        Engine.RegisterScene("Menu", () =>
        {
            // Unlike the Scene helper, the determinator here is added before the music object.
            Add<SceneDeterminator>("Scene");
            SoundtrackManager m = Add<SoundtrackManager>("Music", "MenuSoundtrack", menu, "GameSoundtrack", game, "GameSniperSoundtrack", sniper);
            m.gameObject.AddComponent<AudioSource>();
            copies.Add(m);
            settings = Add<Settings>("Settings", "GUI", Panel("GUI"), "sliderSens", sens = Add<Slider>("Sens"),
                "sliderSound", sound = Add<Slider>("Sound"), "sliderMusic", music = Add<Slider>("Music"));
        });
        Scene("GameSniper");
        Scene("Game");
        Scene("LoadingScene");
        Load("Menu");
        AudioSource audio = copies[0].GetComponent<AudioSource>();
        // Defaults before anything is stored: sensitivity 2, sound 1, music 1.
        Assert.Equal(new[] { 2f, 1f, 1f }, new[] { sens.value, sound.value, music.value });
        Assert.Equal((menu, true), (audio.clip, audio.isPlaying));

        // Only sensitivity and sound are changed, but all three are saved. Setting every slider to
        // 7 while the panel is inactive, then re-enabling it, shows the saved values are read back
        // on enable: 5, 0 and the unchanged music 1.
        sens.value = 5;
        sound.value = 0;
        settings.ChangeSensivity();
        settings.ChangeSound();
        settings.ChangeMusic();
        settings.gameObject.SetActive(false);
        sens.value = sound.value = music.value = 7;
        settings.gameObject.SetActive(true);
        Assert.Equal(new[] { 5f, 0f, 1f }, new[] { sens.value, sound.value, music.value });

        Load("Game");
        Assert.Same(game, audio.clip);
        // Menu, Game and GameSniper each start a clip, so playCount reaches 3. LoadingScene keeps
        // the sniper clip playing without restarting it.
        Load("GameSniper");
        Load("LoadingScene");
        Assert.Equal((sniper, 3, true), (audio.clip, audio.playCount, audio.isPlaying));

        // The duplicate manager from this load is removed, and the original's AudioSource goes
        // back to the menu clip.
        Load("Menu");
        Assert.True(copies[1] == null && copies[0] == SoundtrackManager.instance);
        Assert.Same(menu, audio.clip);

        // A stored music volume of 0 leaves the soundtrack stopped after the next scene load.
        music.value = 0;
        settings.ChangeMusic();
        Load("Game");
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void TextsFollowLanguageAndBackgroundIsRandom()
    {
        // Russian, Ukrainian and Belarusian all expect the Russian texts. German expects the
        // English title and an advice text starting with an ASCII character, since first
        // characters above 'z' are the non-Latin case.
        foreach (string language in new[] { "Russian", "Ukrainian", "Belarusian", "German" })
        {
            Environment.SetEnvironmentVariable("UNITY_STUB_LANGUAGE", language);
            Text tip = null, title = null;
            Engine.Build(() =>
            {
                Add<Advice>("Advice", "advice", tip = Label("Tip"));
                With((title = Label("Title")).gameObject.AddComponent<SimpleLocalisation>(), "russian", "ru", "eng", "en");
            });
            Engine.Step();
            Assert.Equal(language == "German" ? ("en", false) : ("ru", true), (title.text, tip.text[0] > 'z'));
        }

        Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite() };
        List<SpriteRenderer> backgrounds = new List<SpriteRenderer>();
        Engine.Build(() =>
        {
            // Twelve backgrounds pick at random from three sprites. The test needs every pick to
            // be one of them and all three to appear at least once.
            for (int i = 0; i < 12; i++)
            {
                backgrounds.Add(Add<Background>("Bg", "backgrounds", sprites).gameObject.AddComponent<SpriteRenderer>());
            }
        });
        Engine.Step();
        Assert.All(backgrounds, b => Assert.Contains(b.sprite, sprites));
        Assert.Equal(3, backgrounds.Select(b => b.sprite).Distinct().Count());
    }

    /// <summary>
    /// Puts each part at local y equal to its type: middle at (0,0,0), up at (0,1,0). The respawn
    /// check compares against these positions.
    /// </summary>
    private static BottlePart Part(Bottle bottle, int type)
    {
        BottlePart part = Add<BottlePart>("Part", "currentType", type);
        part.gameObject.AddComponent<Rigidbody2D>();
        part.transform.SetParent(bottle.transform);
        part.transform.localPosition = new Vector3(0, type, 0);
        return part;
    }

    [Fact]
    public void BottleBreaksInTwoAndRespawnsAfterSevenSeconds()
    {
        Bottle bottle = null;
        BottlePart mid = null, up = null;
        GameObject floor = null, whole = null, topless = null;
        Engine.Build(() =>
        {
            bottle = Add<Bottle>("Bottle", "floor", floor = Panel("Floor"), "whole", whole = Panel("Whole", true), "withoutUp", topless = Panel("Topless"));
            With(bottle, "middle", mid = Part(bottle, 0), "up", up = Part(bottle, 1));
        });
        Engine.Step();
        bool[] State() => new[] { floor.activeSelf, whole.activeSelf, topless.activeSelf };

        // Any hit on the middle part shows only the floor version, and both parts become
        // non-kinematic and free to fall.
        mid.Damage(Vector2.zero, Caliber.Cal_12, 10);
        Assert.Equal(new[] { true, false, false }, State());
        Rigidbody2D midBody = mid.GetComponent<Rigidbody2D>(), upBody = up.GetComponent<Rigidbody2D>();
        Assert.False(midBody.isKinematic || upBody.isKinematic);
        // Moves both parts away so the respawn reset can be seen.
        mid.transform.localPosition = up.transform.localPosition = new Vector3(4, -3, 0);
        // Respawn falls between 6.9 s and 7.1 s. It makes the parts kinematic, zeroes velocity and
        // angular velocity, and restores the setup positions.
        Engine.Run(6.9f);
        Assert.False(whole.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(new[] { false, true, false }, State());
        Assert.True(midBody.isKinematic && upBody.isKinematic);
        Assert.Equal((Vector2.zero, 0f, Vector2.zero, 0f), (midBody.velocity, midBody.angularVelocity, upBody.velocity, upBody.angularVelocity));
        Assert.Equal((Vector3.zero, new Vector3(0, 1, 0)), (mid.transform.localPosition, up.transform.localPosition));

        // Hitting the upper part shows the topless bottle, which is still shown after 8 s. A later
        // hit on the middle breaks it fully, and that state respawns about 7 s later.
        up.Damage(Vector2.zero, Caliber.Cal_9x19, 10);
        Engine.Run(8f);
        Assert.Equal(new[] { false, false, true }, State());
        mid.Damage(Vector2.zero, Caliber.Cal_9x19, 10);
        Assert.Equal(new[] { true, false, false }, State());
        Engine.Run(7.1f);
        Assert.True(whole.activeSelf);
    }

    [Fact]
    public void RecyclePointCameraZoomAndBloodMove()
    {
        // The prefab lives outside any built scene. Spawn draws instances from a pool keyed by
        // this prefab.
        GameObject prefab = Panel("Stickman");
        HeadDestuctor head = With(prefab.AddComponent<HeadDestuctor>(), "mySpr", prefab.AddComponent<SpriteRenderer>(), "headParts", new DestuctionPart[0]);
        With(prefab.AddComponent<StickmanMove>(), "currentMoveType", MoveType.Dog, "Stickman", prefab, "animator", prefab.AddComponent<Animator>(),
            "healthController", With(prefab.AddComponent<StickmanHealth>(), "myHead", head));
        prefab.AddComponent<Collider2D>();
        RecyclePoint point = Add<RecyclePoint>("Recycle");
        GameObject stickman = prefab.Spawn(Vector3.zero);
        // A plain collider enters first. The assertions only need the stickman's entry to
        // deactivate it and leave "Back" as its last animator trigger.
        Engine.Send(point, "OnTriggerEnter2D", Add<Collider2D>("Wall"));
        Engine.Send(point, "OnTriggerEnter2D", stickman.GetComponent<Collider2D>());
        Assert.Equal((false, "Back"), (stickman.activeSelf, stickman.GetComponent<Animator>().triggers.Last()));
        // The recycled stickman comes back from the pool as the same instance.
        Assert.Same(stickman, prefab.Spawn(Vector3.zero));

        bool closed = false;
        Transform target = Panel("Target", true).transform;
        target.position = new Vector3(10, 5, 0);
        CameraZoom zoom = null;
        BloodMove blood = null;
        Engine.Build(() =>
        {
            zoom = Add<Camera>("Camera").gameObject.AddComponent<CameraZoom>();
            With(zoom, "Target", target);
            blood = Add<BloodMove>("Blood", "End_x", -1f, "End_y", 1f);
            blood.transform.position = new Vector3(2, 3, 0);
        });
        Engine.Step();
        // Half a second in, the camera already sits on the target but the callback has not run. By
        // 0.7 s the callback has run and the orthographic size lies in (1.3, 1.5].
        zoom.StartCoroutine(zoom.CloseCam(() => closed = true));
        Engine.Run(0.5f);
        Assert.Equal((false, target.position), (closed, zoom.transform.position));
        Engine.Run(0.2f);
        Assert.True(closed && zoom.GetComponent<Camera>().orthographicSize is <= 1.5f and > 1.3f);
        Engine.Run(2f);
        // Starting at (2, 3), the blood moves toward its end point (-1, 1). After the 2.7 s run so
        // far it is within 0.13 in x and 0.07 in y, never past it.
        Vector3 p = blood.transform.position;
        Assert.True(p.x <= -1f && p.x > -1.13f && p.y <= 1f && p.y > 0.93f);
    }

    /// <summary>
    /// Renders one frame in the given mode and returns a copy of the blits. It checks that every
    /// temporary RenderTexture taken during the frame was released. The copy is needed because the
    /// shared blit list is cleared on the next call.
    /// </summary>
    private static List<Graphics.BlitCall> Frame(SuperBlur.SuperBlurBase blur, Blur mode, Material ui)
    {
        int temps = RenderTexture.temporaryCount;
        Graphics.blits.Clear();
        blur.renderMode = mode;
        blur.UIMaterial = ui;
        Engine.Step();
        blur.UIMaterial = null;
        Assert.Equal(temps, RenderTexture.temporaryCount);
        return Graphics.blits.ToList();
    }

    [Fact]
    public void BlursRenderThreeModesAndReleaseTextures()
    {
        Material blur = new Material((Shader)null), ui = new Material((Shader)null);
        int background = Shader.PropertyToID("_SuperBlurTexture");
        RenderTexture screen = new RenderTexture();
        SuperBlur.SuperBlur slow = null;
        SuperBlur.SuperBlurFast fast = null;
        Engine.Build(() =>
        {
            slow = Add<SuperBlur.SuperBlur>("Slow", "blurMaterial", blur, "kernelSize", SuperBlur.BlurKernelSize.Big);
            slow.GetComponent<Camera>().targetTexture = screen;
            fast = Add<SuperBlur.SuperBlurFast>("Fast", "blurMaterial", blur);
        });
        // With no UI material set, the slow blur records no blits at all in Fullscreen mode.
        Assert.Empty(Frame(slow, Blur.Fullscreen, null));

        // Slow Fullscreen: three blits; the first writes a texture 540 wide, and the last writes
        // the camera's target with the blur material, pass 6.
        List<Graphics.BlitCall> b = Frame(slow, Blur.Fullscreen, ui);
        Assert.Equal((3, 540, screen, blur, 6), (b.Count, b[0].destination.width, b[2].destination, b[2].material, b[2].pass));
        // Slow UI mode adds a fourth, material-less blit that copies the first blit's source to
        // the screen. The UI material's _SuperBlurTexture is the first blit's destination.
        b = Frame(slow, Blur.UI, ui);
        Assert.Equal((b[0].source, screen, null, b[0].destination), (b[3].source, b[3].destination, b[3].material, ui.GetTexture(background)));
        b = Frame(slow, Blur.OnlyUI, ui);
        Assert.Equal((3, 0), (b.Count, b.Count(c => c.destination == screen)));
        Assert.Same(b[0].destination, ui.GetTexture(background));

        // The fast variant needs one blit fewer. Its screen output goes to a null destination,
        // because its camera has no target texture.
        b = Frame(fast, Blur.Fullscreen, ui);
        Assert.Equal((2, null, blur), (b.Count, b[1].destination, b[1].material));
        b = Frame(fast, Blur.UI, ui);
        Assert.Equal((3, b[0].source, null, b[0].source), (b.Count, b[2].source, b[2].destination, ui.GetTexture(background)));
        b = Frame(fast, Blur.OnlyUI, ui);
        Assert.Equal((2, 0), (b.Count, b.Count(c => c.destination == null)));
        Assert.Null(fast.GetComponent<Camera>().targetTexture);
    }

    [Fact]
    public void DragMovesAimWithinBoundsAndBlursBriefly()
    {
        SuperBlur.SuperBlur blur = null;
        TouchPadWeapon pad = null;
        WeaponMove weapon = null;
        Engine.Build(() =>
        {
            // interpolation starts at 0 so the blur pulse from a drag can be measured.
            blur = Add<SuperBlur.SuperBlur>("Camera", "interpolation", 0f);
            blur.gameObject.AddComponent<BlurController>();
            weapon = Add<WeaponMove>("Weapon", "upBound", 1f, "downBound", -1f);
            With(weapon, "crossTransform", weapon.transform, "weaponTransform", weapon.transform);
            pad = Add<TouchPadWeapon>("Pad", "eventOnDrag", true);
        });
        Engine.Step();

        // A drag with eventOnDrag on raises interpolation to 0.5 at once. After one frame the
        // weapon's y is clamped to upBound 1, and 0.3 s later interpolation has decayed to between
        // -0.04 and 0.
        pad.OnDrag(new PointerEventData { delta = new Vector2(1000, 1000) });
        Assert.Equal(0.5f, blur.interpolation);
        Engine.Step();
        Assert.Equal(new Vector3(2.8125f, 1f, 0f), weapon.transform.position);
        Engine.Run(0.3f);
        Assert.InRange(blur.interpolation, -0.04f, 0f);

        // With eventOnDrag off, the drag still moves the weapon but leaves the blur off. A −40
        // drag moves x from 2.8125 to about 2.415.
        Engine.Set(pad, "eventOnDrag", false);
        pad.OnDrag(new PointerEventData { delta = new Vector2(-40, 0) });
        Engine.Step();
        Assert.True(blur.interpolation <= 0f && weapon.transform.position.x is > 2.41f and < 2.42f);
    }

    [Fact]
    public void LitJsonReadsTheBoardAndWritesProperties()
    {
        // LitJson's reader accepts single-quoted keys and strings, and nested members are reached
        // by chained indexers.
        JsonData entries = JsonMapper.ToObject("{'dreamlo':{'leaderboard':{'entry':[{'name':'Ann'},{'name':'Bob'}]}}}")["dreamlo"]["leaderboard"]["entry"];
        Assert.Equal((2, "Bob"), (entries.Count, entries[1]["name"].ToString()));

        StringBuilder text = new StringBuilder();
        JsonWriter writer = new JsonWriter(text);
        // The writer emits compact JSON with no spaces, a long without a decimal point and a
        // double as 1.5.
        writer.WriteObjectStart();
        writer.WriteProperty("n", 5L);
        writer.WriteProperty("s", "x");
        writer.WriteProperty("b", true);
        writer.WriteProperty("d", 1.5);
        writer.WriteObjectEnd();
        Assert.Equal("{\"n\":5,\"s\":\"x\",\"b\":true,\"d\":1.5}", text.ToString());
    }
}
