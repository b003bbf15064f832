/*
 * Builds the three scenes that the host walks through and registers each one with Engine under its
 * scene name. Each builder creates GameObjects and fills the serialized fields of the project
 * components by name through Make and With. Object names matter: the host looks up Play,
 * Description, Title, EndDescription, EndMoney and Aim by name with First, which throws when
 * nothing matches, so renaming any of them breaks the run. Stickman assembles one figure with its
 * parts, hats and bursting head. The sniper flag then decides whether it gets task items or
 * movement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStub;

/// <summary>
/// The scenes that the start's path needs, built in code as Unity would load them from scene
/// files: the project's own classes with their serialized fields set. No game logic lives here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the ones the host passes to Engine.LoadScene and compares with
        // Engine.ActiveScene, such as "Menu" and "GameSniper".
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("LoadingScene", LoadingScene);
        Engine.RegisterScene("GameSniper", GameSniper);
    }

    public static void Menu()
    {
        Make<AdsManager>("Ads", null);
        Make<SceneLoader>("SceneLoader", null);
        Make<MoneyManager>("Money", null, "money_text", Label("MoneyText"));
        // The chooser panel starts inactive, so the host's check after pressing Play reports
        // whether pressing it turned the panel on.
        Make<GameModeManager>("GameModes", null, "GUI", Panel("GameModesGUI"));
        // Each button fills the PanelManager field of the same name, and the host presses "Play"
        // by finding the Button that carries that name.
        Make<PanelManager>("Panel", null, "Play", Make<Button>("Play", null), "Training", Make<Button>("Training", null),
            "VK", Make<Button>("VK", null));
    }

    public static void LoadingScene()
    {
        Make<SceneLoader>("SceneLoader", null);
        Make<AsyncSceneLoader>("Loader", null);
    }

    public static void GameSniper()
    {
        Make<SceneLoader>("SceneLoader", null);
        Make<MoneyManager>("Money", null);
        // Each task ties a StickmanItem that stickmen can carry to its description in two
        // languages.
        Make<Task>("TaskGuitar", null, "currentItem", StickmanItem.Guitar, "EN_Description", "Kill the man with the guitar.",
            "RUS_Description", "Убей человека с гитарой.");
        Make<Task>("TaskBeer", null, "currentItem", StickmanItem.Beer, "EN_Description", "Kill the man with a beer.",
            "RUS_Description", "Убей человека с пивом.");
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1 and 2 this gives x = -4, 0 and 4; parts reach at most 1.2 from a root,
            // so neighbours stay apart.
            Stickman("Stickman" + i, true).transform.position = new Vector3(-4f + 4f * i, 0f, 0f);
        }
        // StartGUI is the only panel built active; the end panel below starts hidden.
        Make<GameSniperController>("GameSniper", null, "time", Label("Time"), "StartGUI", Panel("StartGUI", true),
            "Description", Label("Description"), "DescriptionInGame", Label("DescriptionInGame"));
        // The host moves this Aim object onto a head before it pulls the trigger.
        Animation aim = Make<Animation>("Aim", null, "clip", new AnimationClip());
        Make<ShootControllerSniper>("Shooter", null, "Aim", aim).gameObject.AddComponent<AudioSource>();
        // These labels carry the names under which the host reads the end screen; success is green
        // and failure is red.
        Make<EndGameController>("EndGame", null, "title", Label("Title"), "description", Label("EndDescription"),
            "money", Label("EndMoney"), "GUI", Panel("EndGUI"), "success", new Color32(0, 200, 0, 255),
            "failure", new Color32(200, 0, 0, 255));
    }

    /// <summary>
    /// A stickman: health, ten parts with colliders (head at y 1.5, body at 0.5 and limbs around
    /// them), hats, a head that bursts and, for the sniper modes, the task items. Street stickmen
    /// move and score points; sniper ones send themselves with the kill event.
    /// </summary>
    public static GameObject Stickman(string name, bool sniper)
    {
        GameObject root = new GameObject(name);
        GameObject figure = new GameObject("Figure");
        figure.transform.SetParent(root.transform);
        Animator animator = figure.AddComponent<Animator>();
        // Every call makes its own pair of prefabs, so ObjectPool keeps a separate recycle list
        // for each stickman.
        GameObject splatter = Pooled<BloodSplatterFloor>("BloodSplatter");
        GameObject blood = Pooled<BloodSplash>("Blood");
        With(blood.GetComponent<BloodSplash>(), "blood", blood.AddComponent<ParticleSystem>());

        StickmanHealth health = root.AddComponent<StickmanHealth>();
        With(health, "SendObject", sniper);
        // The three arrays are parallel. For example, i = 4 gives L_Hand at local (-1, 0.5).
        string[] parts = { "Head", "Body", "L_Shoulder", "R_Shoulder", "L_Hand", "R_Hand", "L_Hip", "R_Hip", "L_Leg", "R_Leg" };
        float[] x = { 0f, 0f, -0.5f, 0.5f, -1f, 1f, -0.3f, 0.3f, -0.3f, 0.3f };
        float[] y = { 1.5f, 0.5f, 0.8f, 0.8f, 0.5f, 0.5f, -0.3f, -0.3f, -1f, -1f };
        for (int i = 0; i < parts.Length; i++)
        {
            GameObject partObject = new GameObject(parts[i]);
            partObject.transform.SetParent(figure.transform);
            partObject.transform.localPosition = new Vector3(x[i], y[i], 0f);
            With(partObject.AddComponent<Collider2D>(), "size", new Vector2(0.4f, 0.4f));
            partObject.AddComponent<SpriteRenderer>();
            // Index 0 becomes Head, index 1 becomes Body and every later index becomes Limb.
            StickmanPart part = With(partObject.AddComponent<StickmanPart>(), "disablePoints", sniper,
                "currentPart", i == 0 ? StickmanParts.Head : i == 1 ? StickmanParts.Body : StickmanParts.Limb,
                "controller", health, "myRig", partObject.AddComponent<Rigidbody2D>(), "BloodSplatter", splatter, "blood", blood,
                "BloodFountain", partObject.AddComponent<ParticleSystem>(), "hinge", partObject.AddComponent<HingeJoint2D>(),
                "spriteHoleBlood", partObject.AddComponent<StickmanSpriteBlood>());
            // The part name doubles as the StickmanHealth field that receives the part, so the
            // names in parts must match that class's fields.
            With(health, parts[i], part);
        }

        // A sniper stickman gets one hat and any other stickman gets seven; every hat starts
        // inactive.
        Hat[] hats = new Hat[sniper ? 1 : 7];
        for (int i = 0; i < hats.Length; i++)
        {
            GameObject hatObject = new GameObject("Hat" + i);
            hatObject.transform.SetParent(figure.transform);
            hatObject.SetActive(false);
            hats[i] = With(hatObject.AddComponent<Hat>(), "myRigid", hatObject.AddComponent<Rigidbody2D>());
        }
        HatController hatController = With(figure.AddComponent<HatController>(), "hats", hats, "disable", sniper);
        DestuctionPart[] headParts = new DestuctionPart[2];
        for (int i = 0; i < headParts.Length; i++)
        {
            GameObject piece = new GameObject("HeadPiece" + i);
            piece.transform.SetParent(figure.transform);
            // The two pieces get mirrored directions: (-1, 3, 0) goes up and left, and (1, 3, 0)
            // goes up and right.
            headParts[i] = With(piece.AddComponent<DestuctionPart>(), "myRigid", piece.AddComponent<Rigidbody2D>(),
                "sr", piece.AddComponent<SpriteRenderer>(), "direction", new Vector3(i == 0 ? -1f : 1f, 3f, 0f));
        }
        HeadDestuctor head = With(figure.AddComponent<HeadDestuctor>(), "mySpr", figure.AddComponent<SpriteRenderer>(),
            "Blood", figure.AddComponent<ParticleSystem>(), "headParts", headParts);
        With(health, "MyHat", hatController, "myHead", head);

        if (sniper)
        {
            StickmanActiveItemController items = With(root.AddComponent<StickmanActiveItemController>(), "anim", animator);
            // Each of these 17 names is both the GameObject's name and the
            // StickmanActiveItemController field it fills.
            foreach (string item in new[] { "hat", "cap", "guitar", "cigarette", "beer", "swat", "helmet", "rifle", "pistol", "wig",
                "army", "police", "bag", "suitcase", "hammer", "axe", "phone" })
            {
                GameObject itemObject = new GameObject(item);
                itemObject.transform.SetParent(figure.transform);
                itemObject.SetActive(false);
                With(items, item, itemObject);
            }
        }
        else
        {
            // Stickmen for other modes get movement at speed 2 and a scaler instead of task items.
            With(root.AddComponent<StickmanMove>(), "Speed", 2f, "Stickman", figure, "animator", animator, "healthController", health);
            With(root.AddComponent<StickmanScaler>(), "scale", 1f);
        }
        return root;
    }

    /// <summary>An inactive prefab for the object pool, with the given component.</summary>
    public static GameObject Pooled<T>(string name) where T : Component
    {
        GameObject prefab = new GameObject(name);
        // The template stays inactive so that it takes no part in the scene itself;
        // ObjectPool.Spawn activates the copies it makes.
        prefab.SetActive(false);
        prefab.AddComponent<T>();
        return prefab;
    }

    public static T Make<T>(string name, Transform parent, params object[] fields) where T : Component
    {
        // A null name falls back to the name of the component type.
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent);
        return With(go.AddComponent<T>(), fields);
    }

    public static T With<T>(T target, params object[] fields)
    {
        // The fields array alternates names and values. An odd count makes fields[i + 1] read past
        // the end and throw, and a name that is not a string fails the cast.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(target, (string)fields[i], fields[i + 1]);
        }
        return target;
    }

    public static Text Label(string name)
    {
        // The label gets no parent; the component that owns it only holds a reference to the Text.
        return new GameObject(name).AddComponent<Text>();
    }

    public static GameObject Panel(string name, bool active = false)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }
}
