/*
 * Builds the three scenes in code and registers them by name in SceneManager.builders, which
 * Register must fill before any scene loads. Each builder creates root objects, adds components
 * and sets their fields directly, wiring managers to the objects they drive. Small helpers make
 * named, positioned and optionally hidden children, text, sliders and blank clips that carry only
 * a name. Bullets, traps and effects are built as prefabs, which stay out of the scene and serve
 * only as templates for Instantiate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds each scene in code, as its scene file would hold it. Art and sound are blank
/// placeholders named for what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used both as the finish line's z and as the maxValue of the three range sliders.
    /// </summary>
    static float finishZ = 300f;

    public static void Register()
    {
        SceneManager.builders["MainMenu"] = MainMenu;
        SceneManager.builders["GamePlay"] = GamePlay;
        SceneManager.builders["GameEnd"] = GameEnd;
    }

    static void MainMenu()
    {
        GameObject canvas = new GameObject("Canvas");
        Sound();
        Loading(canvas);
        // The three buttons differ only in label and values: from Mudah to Sulit the spawn range
        // goes 5–8, 4–7, 3–6, the change range 4–8, 3–6, 2–5, normal 4, 4.5, 5, boost 6, 7, 8,
        // slow 2, 2, 2.5 and durationSlow 3, 2.5, 2.
        DifficultyButton(canvas, "Mudah", 5, 8, 4, 8, 4f, 6f, 2f, 3f);
        DifficultyButton(canvas, "Sedang", 4, 7, 3, 6, 4.5f, 7f, 2f, 2.5f);
        DifficultyButton(canvas, "Sulit", 3, 6, 2, 5, 5f, 8f, 2.5f, 2f);
    }

    static void DifficultyButton(GameObject canvas, string label, int timeSpawnMin, int timeSpawnMax, int timeChangeMin, int timeChangeMax, float normal, float boost, float slow, float durationSlow)
    {
        GameObject button = Make(label, canvas);
        ButtonPlay play = button.AddComponent<ButtonPlay>();
        play.timeSpawnMin = timeSpawnMin;
        play.timeSpawnMax = timeSpawnMax;
        play.timeChangeMin = timeChangeMin;
        play.timeChangeMax = timeChangeMax;
        play.normal = normal;
        play.boost = boost;
        play.slow = slow;
        play.durationSlow = durationSlow;
        // Clicking calls PlayGame on the ButtonPlay that holds the values above; ButtonSound gets
        // its own click clip.
        button.AddComponent<Button>().onClick.AddListener(play.PlayGame);
        button.AddComponent<ButtonSound>().audioButton = Clip("buttonClick");
        // TextButton gets the label's RectTransform, tilted 10 degrees about z; its SetIn and
        // SetOut are what Program calls when the selection moves.
        TextButton turn = button.AddComponent<TextButton>();
        turn.rt = Text(label + "Label", button, label).gameObject.AddComponent<RectTransform>();
        turn.rt.localRotation = Quaternion.Euler(0f, 0f, 10f);
    }

    static void GamePlay()
    {
        // First, so that its Start applies the difficulty before TrapManager's Start draws a wait.
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();

        // Engine starts scripts in the order their objects were created, so everything made from
        // here on starts after GameManager.
        GameObject canvas = new GameObject("Canvas");
        CanvasManager hud = canvas.AddComponent<CanvasManager>();
        hud.panelIntro = Make("Intro", canvas);
        Text("IntroText", hud.panelIntro, "Ketik kata untuk berlari");
        Make("Mulai", hud.panelIntro).AddComponent<Button>().onClick.AddListener(game.PlayGame);
        hud.panelCountDown = Make("CountDown", canvas);
        hud.animPanelCountDown = hud.panelCountDown.AddComponent<Animator>();
        hud.animBackgroundCountDown = Make("CountDownBackground", hud.panelCountDown).AddComponent<Animator>();
        hud.textTimerCD = Text("CountDownText", hud.panelCountDown, "");
        hud.textTimer = Text("Timer", canvas, "");
        // The range sliders run up to finishZ, the finish line's distance along z.
        hud.sliderRangePlayer = Slider("RangePlayer", canvas, finishZ);
        hud.sliderRangeOpponent1 = Slider("RangeRival1", canvas, finishZ);
        hud.sliderRangeOpponent2 = Slider("RangeRival2", canvas, finishZ);
        // The same Loading helper as the menu uses; here its panel is also handed to the HUD.
        hud.loadingShow = Loading(canvas);

        SoundManager sound = Sound();
        sound.sfxPlayerHit = Clip("playerHit");
        sound.sfxEnemyHit1 = Clip("rivalHit1");
        sound.sfxEnemyHit2 = Clip("rivalHit2");
        sound.sfxTrapHit = Clip("trapHit");
        sound.sfxBebek = Clip("bebek");
        sound.sfxFinish = Clip("finish");

        // Each effect is a prefab whose HideAfter is set to one second.
        EffectManager effects = new GameObject("EffectManager").AddComponent<EffectManager>();
        effects.effectHit1 = Effect("EffectHit1");
        effects.effectHit2 = Effect("EffectHit2");
        effects.effectChange = Effect("EffectChange");

        TypingManager typing = new GameObject("TypingManager").AddComponent<TypingManager>();
        typing.textShowen = Text("Word", canvas, "");
        typing.audioSource = typing.gameObject.AddComponent<AudioSource>();
        typing.audioSource.clip = Clip("keyTyping");

        // Rivals stand at x -3 and 3 with 2-unit boxes and the tag Opponent; the player stands at
        // x 0 with a 1-unit box and the tag Player, all at z 0.
        AIControl rival1 = Rival(1, -3f);
        AIControl rival2 = Rival(2, 3f);
        GameObject runner = Runner("Player", "Player", 0f, "Kamu", 1f);
        CharacterControl player = runner.AddComponent<CharacterControl>();
        player.moveSpeedDefault = 5f;
        player.moveSpeedBooster = 10f;
        player.moveSpeedSlow = 2f;
        player.durationSlowest = 2f;
        player.durationBoosted = 3f;
        player.currentEnergy = 30f;
        player.incrementEnergy = 10f;
        player.decrementEnergy = 1f;
        player.sliderEnergy = Slider("Energy", canvas, 100f);
        player.textEnergy = Text("EnergyText", canvas, "");
        // BulletSpawn sits 1.5 ahead of the runner along z and, as a child, moves with it.
        player.posSpawn = Make("BulletSpawn", runner, 0f, 0f, 1.5f).transform;
        // The bullet is a prefab; each Instantiate copy has listModel repointed to the copy's own
        // models.
        player.objectBullet = Bullet();
        player.speedBullet = 30f;
        player.targetOpponent1 = rival1.gameObject;
        player.targetOpponent2 = rival2.gameObject;
        player.effectBooster = Hidden("EffectBooster", runner);
        // Set after durationBoosted, so the booster effect hides after the same 3 seconds.
        player.effectBooster.AddComponent<HideAfter>().timeHide = player.durationBoosted;
        player.anim = runner.AddComponent<Animator>();

        TrapManager traps = new GameObject("TrapManager").AddComponent<TrapManager>();
        traps.posPlayer = runner.transform;
        traps.offsetZ = 20;
        traps.objectTrap = Trap();

        FinishManager finish = Make("Finish", null, 0f, 0f, finishZ).AddComponent<FinishManager>();
        // A trigger box, so a runner entering it gets OnTriggerEnter from Engine rather than a
        // collision; 12 across x covers the three lanes at -3, 0 and 3.
        BoxCollider line = finish.gameObject.AddComponent<BoxCollider>();
        line.isTrigger = true;
        line.size = new Vector3(12f, 4f, 1f);
        finish.effectFinish = Hidden("EffectFinish", finish.gameObject);

        // A child of the runner, 4 up and 8 behind, so it moves with the player; its own rotation
        // pitches it 20 degrees about x.
        Camera camera = Make("Camera", runner, 0f, 4f, -8f).AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(20f, 0f, 0f);

        // Wiring these last still comes before GameManager's Awake or Start, since Engine wakes
        // and starts scripts only after the builder returns.
        game.canvasManager = hud;
        game.trapManager = traps;
        game.mainCamera = camera;
        game.characterControl = player;
        game.opponent1 = rival1;
        game.opponent2 = rival2;
    }

    static void GameEnd()
    {
        GameObject canvas = new GameObject("Canvas");
        EndManager end = canvas.AddComponent<EndManager>();
        end.textTimer = Text("Time", canvas, "");
        // In the order of FinishManager's WIN values.
        end.listObject = new GameObject[] { Hidden("PictureRival1Wins", canvas), Hidden("PictureRival2Wins", canvas), Hidden("PicturePlayerWins", canvas) };
    }

    static SoundManager Sound()
    {
        // Each scene gets its own SoundManager, with an AudioSource on the same object.
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.audioSourceSFX = sound.gameObject.AddComponent<AudioSource>();
        return sound;
    }

    /// <summary>
    /// The loading panel that SceneManagement fills before it loads the next scene.
    /// </summary>
    static GameObject Loading(GameObject canvas)
    {
        SceneManagement scene = new GameObject("SceneManagement").AddComponent<SceneManagement>();
        scene.counterValue = 40f;
        // The panel starts hidden; its loading bar has a maxValue of 100.
        scene.panelLoading = Hidden("Loading", canvas);
        scene.sliderLoading = Slider("LoadingBar", scene.panelLoading, 100f);
        scene.textLoading = Text("LoadingText", scene.panelLoading, "");
        return scene.panelLoading;
    }

    static GameObject Runner(string name, string tag, float x, string label, float size)
    {
        // Runners are roots; the name label sits on a child 2 units above and carries
        // LookAtCamera.
        GameObject runner = Make(name, null, x, 0f, 0f);
        runner.tag = tag;
        // A cube box whose side is size: 1 for the player, 2 for the rivals.
        runner.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        Text(name + "Label", Make(name + "Name", runner, 0f, 2f, 0f), label).gameObject.AddComponent<LookAtCamera>();
        return runner;
    }

    static AIControl Rival(int number, float x)
    {
        AIControl rival = Runner("Rival" + number, "Opponent", x, "Lawan " + number, 2f).AddComponent<AIControl>();
        rival.numberAI = number;
        rival.durationBoosted = 2f;
        // Only the normal model is visible at first; the boost and slow models start hidden.
        rival.modelNormal = Make("ModelNormal", rival.gameObject);
        rival.modelBooster = Hidden("ModelBooster", rival.gameObject);
        rival.modelSlow = Hidden("ModelSlow", rival.gameObject);
        return rival;
    }

    static GameObject Bullet()
    {
        // isPrefab keeps the bullet and its children out of the scene, so Engine neither runs nor
        // collides them; only Instantiate's copies take part.
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet", isPrefab = true };
        bullet.AddComponent<BoxCollider>().isTrigger = true;
        bullet.AddComponent<BulletControl>().listModel = new GameObject[] { Model(bullet, "BulletStar"), Model(bullet, "BulletHeart") };
        return bullet;
    }

    static GameObject Model(GameObject bullet, string name)
    {
        GameObject model = Hidden(name, bullet);
        BulletModel spin = model.AddComponent<BulletModel>();
        // Each hidden model gets BulletModel with rotation bounds of 180 and 540.
        spin.minRotationSpeed = 180f;
        spin.maxRotationSpeed = 540f;
        return model;
    }

    static GameObject Trap()
    {
        GameObject trap = new GameObject("Trap") { tag = "Trap", isPrefab = true };
        // Not a trigger: when it meets the player's box, which is not one either, Engine sends
        // OnCollisionEnter to both sides.
        trap.AddComponent<BoxCollider>();
        trap.AddComponent<ObjectTrap>().listObject = new GameObject[] { Hidden("TrapRock", trap), Hidden("TrapLog", trap), Hidden("TrapHole", trap) };
        return trap;
    }

    static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name) { isPrefab = true };
        effect.AddComponent<HideAfter>().timeHide = 1f;
        return effect;
    }

    static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves a root; the local position is set after parenting, so x, y and z
        // are relative to the parent.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject hidden = Make(name, parent);
        // The object was active when hidden, so SetActive does not call Wake here.
        hidden.SetActive(false);
        return hidden;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI made = Make(name, parent).AddComponent<TextMeshProUGUI>();
        made.text = text;
        return made;
    }

    static Slider Slider(string name, GameObject parent, float maxValue)
    {
        Slider made = Make(name, parent).AddComponent<Slider>();
        made.maxValue = maxValue;
        return made;
    }

    static AudioClip Clip(string name)
    {
        // A blank clip carrying only its name, which is how played sounds are told apart in the
        // console.
        return new AudioClip { name = name };
    }
}
