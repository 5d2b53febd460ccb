/*
 * Runs the start-up screen as a per-frame state machine kept in levelBeh. Optional splash pictures
 * from an fsdata folder beside the data folder fade in, hold and fade out. A localized loading
 * picture then fades in while the "_Intro" scene loads additively, and at the end the object
 * destroys itself. Awake reads the language and full-screen flag from two plists, and Start, which
 * Unity runs after Awake and before the first Update, finds the child renderers and loads the
 * textures that Update consumes. Quitting goes through OnApplicationQuit and the static Quit,
 * which share the static quitAsked flag.
 */
using UnityEngine;
using System.Collections;

public class O_M_Loading: MonoBehaviour
{
    /// <summary>
    /// Time.time stamp taken when a hold stage begins; stages 20 and 60 measure their delay from
    /// it.
    /// </summary>
    private float timeCr;
    /// <summary>
    /// Fade level shared by every fade stage: each stage eases it toward 0 or 1, and the next stage
    /// starts from wherever the last one left it.
    /// </summary>
    private float alpha;
    /// <summary>
    /// Child "M_Loading/Back" whose shared material shows the splashes and the loading picture;
    /// since sharedMaterial is edited, every renderer using that material changes with it.
    /// </summary>
    private GameObject back;

    private GameObject plane;
    private GameObject plane2;

    /// <summary>
    /// The splash fields are set to null as soon as their picture is put on screen, so null means
    /// already shown or never found.
    /// </summary>
    public Texture2D splash1 = null;
    public Texture2D splash2 = null;
    public Texture2D loading = null;

    public string pathToTexFile;
    public string language;
    public WWW www;
    public string pathToFile;

    /// <summary>
    /// Stage codes: -1 waits on native modules, 0 picks a splash, 10/20/30 fade in, hold and fade
    /// out, 40 swaps to the loading picture, 50/60/70-71 fade it in, hold and fade out, 80 cleans
    /// up.
    /// </summary>
    public int levelBeh = 0;

    /// <summary>
    /// Static, so the texture loaded in Start stays reachable after this object is destroyed in
    /// stage 80.
    /// </summary>
    public static Texture2D ShortMessagesTex;
    /// <summary>
    /// Set in Awake from Config.plist, or true when that file is missing, and applied in Start.
    /// </summary>
    public static bool fullScreen;

    //================================================
    void Update()
    {
        // Each frame spins the two planes in opposite directions, starts a new ChangeRes coroutine
        // on every frame while the two full-screen flags differ, releases the -1 wait, handles
        // click-to-skip, then runs the current stage.
        float dtime = Time.deltaTime;
        // Вращение картинки загрузки
        plane.transform.Rotate(0, 0, 20 * dtime);
        plane2.transform.Rotate(0, 0, -20 * dtime);
        // Полноэкранный/оконный режим
        if (ObteRia.Scr.fullScreen != Screen.fullScreen)
            StartCoroutine(ObteRia.Scr.ChangeRes(Screen.fullScreen));
        // Если нет модулей ElvoMex
        // уровень 10-го логотипа лишь на одну секунду
        if (!CallNativeCode.bfgModulesIsActive() && levelBeh == -1)
            levelBeh = 0;
        // Если эти уровни, то при любом щелчке мышкой
        // появляется черный фон
        switch (levelBeh)
        {
            // A click during a splash blacks it out; the shown splash is already null, so both
            // null jumps to the loading stage and a pending splash2 goes back to stage 0 to show
            // it.
            case 10:
            case 20:
            case 30:
                if (Input.GetMouseButtonDown(0))
                {
                    back.renderer.sharedMaterial.color = new Color(0f, 0f, 0f, 1f);
                    if (splash1 == null && splash2 == null)
                        levelBeh = 40;
                    if (splash1 == null && splash2 != null)
                        levelBeh = 0;
                }
                break;
        }
        // ===== ВСТУПИТЕЛЬНЫЙ ЛОГОТИП ГРУЗИТСЯ В ОЗУ
        switch(levelBeh)
        {
            // splash1 wins over splash2; clearing the field after showing it makes the next visit
            // to stage 0 pick splash2. With both files found: splash1, 10, 20, 30, back to 0,
            // splash2, 10, 20, 30, then 40.
            case 0:
                if(splash1 != null)
                {
                    back.renderer.sharedMaterial.mainTexture = splash1;
                    splash1 = null;
                    levelBeh = 10;
                }
                else if(splash2 != null)
                {
                    back.renderer.sharedMaterial.mainTexture = splash2;
                    splash2 = null;
                    levelBeh = 10;
                }
                break;
            ///////////// ---Появление вступительного логотипа
            case 10:
                // The stage ends only when Utilites.CurveValue3 returns exactly 1f.
                alpha = Utilites.CurveValue3(alpha, 1f, 1f);
                back.renderer.sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if(alpha == 1f)
                {
                    levelBeh = 20;
                    timeCr = Time.time;
                }
                break;
            ///////////// ---Задержка вступительного логотипа на 2 сек
            case 20:
                // Holds about two seconds from the timeCr set when alpha reached 1.
                if(Time.time-timeCr > 2)
                {
                    levelBeh = 30;
                }
                break;
            ///////////// ---Исчезновение вступительного логотипа
            case 30:
                alpha = Utilites.CurveValue3(alpha, 0f, 1f);
                back.renderer.sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if (alpha == 0f)
                {
                    // A remaining splash loops back to stage 0; otherwise the loading stage starts
                    // with a fresh timestamp.
                    if (splash2 != null)
                    {
                        levelBeh = 0;
                    }
                    else
                    {
                        levelBeh = 40;
                        timeCr = Time.time;
                    }
                }
                break;
            ///////////// ---Перерисовка на новый логотип
            case 40:
                // Waits until a loading texture exists, then switches the picture while the screen
                // is still dark and shows the native indicator.
                if(loading != null)
                {
                    back.renderer.sharedMaterial.mainTexture = loading;
                    if (splash1 != null)
                        Destroy(splash1);
                    if (splash2 != null)
                        Destroy(splash2);
                    levelBeh = 50;
                    CallNativeCode.ShowIndicatorView();
                }
                break;
            ///////////// ---Пояление нового логотипа
            case 50:
                // Same easing as the splash fade-in but with speed argument 0.5.
                alpha = Utilites.CurveValue3(alpha, 1f, 0.5f);
                back.renderer.sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if(alpha == 1f)
                {
                    levelBeh = 60;
                    // The scene load starts only once the loading picture is fully visible; the
                    // one-second hold that follows does not wait for the load to finish.
                    StartCoroutine(LoadGame());
                    timeCr = Time.time;
                }
                break;
            ///////////// ---Задержка логотипа на 1 сек
            case 60:
                if(Time.time - timeCr > 1)
                {
                    levelBeh = 70;
                }
                break;
            ///////////// ---Исчезновение логотипа
            case 70:
            case 71:
                alpha = Utilites.CurveValue3(alpha, 0f, 0.5f);
                // Unlike the earlier fades, which darken the RGB channels, this one keeps white
                // RGB and fades the alpha channel.
                back.renderer.sharedMaterial.color = new Color(1f, 1f, 1f, alpha);
                if(alpha == 0)
                {
                    levelBeh = 80;
                    timeCr = Time.time;
                }
                // Stages 70 and 71 share the fade; moving to 71 makes HideIndicatorView fire only
                // once, the first frame alpha is below 0.4.
                if (alpha < 0.4f && levelBeh == 70)
                {
                    levelBeh = 71;
                    CallNativeCode.HideIndicatorView();
                }
                break;
            //////////// ---Окончательное появление новой картинки
            case 80:
                // Frees the loading texture and removes this object, ending the sequence.
                Destroy(loading);
                Destroy(gameObject);
                break;
        }
    }

    private IEnumerator LoadGame()
    {
        // Polls once per frame until the additive load reports done; nothing in this class waits
        // on the coroutine.
        AsyncOperation async = Application.LoadLevelAdditiveAsync("_Intro");
        while (!async.isDone) yield return 0;
    }

    void OnGUI()
    {
    }

    //---------------- Загрузка страницы в текстуру
    private IEnumerator LoadTexture(string url)
    {
        // The downloaded result is left in the public www field.
        www = new WWW(url);
        yield return www;
    }

    //---------------- При старте в начале загрузки
    IEnumerator Start()
    {
        // Everything up to the final yield runs in the first frame, so the fields Update reads are
        // set before its first call.
        timeCr = Time.time;
        alpha = 0;

        Debug.Log(string.Format("O_M_Loading Start: {0}->{1}",
            Screen.fullScreen.ToString(),
            fullScreen.ToString()));

        StartCoroutine(ObteRia.Scr.ChangeRes(fullScreen));

        // Transform.Find returns null for a missing path, so each of these children must exist or
        // the .gameObject access throws.
        back = gameObject.transform.Find("M_Loading/Back").gameObject;
        plane = gameObject.transform.Find("M_Loading/plane").gameObject;
        plane2 = gameObject.transform.Find("M_Loading/plane2").gameObject;
        // All three pictures start black or invisible; stage 10 or 50 brings them up.
        back.renderer.sharedMaterial.color = new Color(0f, 0f, 0f, 1f);
        plane.renderer.sharedMaterial.color = new Color(1f, 1f, 1f, 0f);
        plane2.renderer.sharedMaterial.color = new Color(1f, 1f, 1f, 0f);

        // splash2.jpg is loaded into splash1, which stage 0 shows first; splash1.jpg goes into
        // splash2 and is shown second.
        pathToTexFile = Application.dataPath + "/../fsdata/splash2.jpg";
        if (System.IO.File.Exists(pathToTexFile))
        {
            TextureLoadParam tlp = TextureLoadParam.Create(pathToTexFile, 1024, 1024);
            FileUtils.LoadTexture(tlp);
            splash1 = tlp.tex;
        }

        pathToTexFile = Application.dataPath + "/../fsdata/splash1.jpg";
        if (System.IO.File.Exists(pathToTexFile))
        {
            TextureLoadParam tlp = TextureLoadParam.Create(pathToTexFile, 1024, 1024);
            FileUtils.LoadTexture(tlp);
            splash2 = tlp.tex;
        }

        // Neither file found: skip straight to the loading stage.
        if (splash1 == null && splash2 == null)
            levelBeh = 40;

        // On iPhone the sequence waits at -1 until CallNativeCode.bfgModulesIsActive returns
        // false, when Update resets it to 0.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            levelBeh = -1;
        }

        //Загрузка индикатора
        pathToTexFile = Application.streamingAssetsPath + @"/Language/" + language + @"/Loading.jpg";
        // Loaded from the language folder chosen in Awake, e.g. language "FR" gives
        // StreamingAssets/Language/FR/Loading.jpg.
        TextureLoadParam tlpLoading = TextureLoadParam.Create(pathToTexFile, 1024, 1024);
        FileUtils.LoadTexture(tlpLoading);
        loading = tlpLoading.tex;
        back.renderer.sharedMaterial.color = new Color(0f, 0f, 0f, 1f);

        //Загрузка ShortMessages
        pathToTexFile = Application.streamingAssetsPath + @"/Language/" + language + @"/ShortMessages.png";
        TextureLoadParam tlpMessages = TextureLoadParam.Create(pathToTexFile, 512, 1024);
        FileUtils.LoadTexture(tlpMessages);
        ShortMessagesTex = tlpMessages.tex;

        yield return null;
    }

    /// <summary>
    /// Maps Steam language names to two-letter codes: "german" gives "DE", a null or empty name
    /// gives "EN", and an unlisted name such as "japanese" is returned unchanged.
    /// </summary>
    string GetSteamLanguage()
    {
        string sL = SteamStatsAndAchievements.steamGameLang;
        if (!string.IsNullOrEmpty(sL))
        {
            if (sL == "english")
                sL = "EN";
            if (sL == "french")
                sL = "FR";
            if (sL == "italian")
                sL = "IT";
            if (sL == "german")
                sL = "DE";
            if (sL == "spanish")
                sL = "ES";
            if (sL == "portuguese")
                sL = "PT";
            if (sL == "russian")
                sL = "RU";
        }
        else sL = "EN";
        return sL;
    }

    void Awake()
    {
        // A high target rate keeps the fades and spinning indicator smooth during loading.
        Application.targetFrameRate = 300;

        CallNativeCode.FA_StartGame();

        // ЯЗЫК
        // языка игры нет в файле конфигурации (он кроссплатформенный) 
        // этот язык вписывается в него по окончании загрузки)
        string pathToFile = Application.streamingAssetsPath + @"/Settings.xml";
        // Settings.xml supplies the default language, "EN" if it is missing; Config.plist below
        // can override it.
        Hashtable plistSettings = new Hashtable(); //Property list  - не путать с PlayerPrefs
        if (System.IO.File.Exists(pathToFile))
        {
            PListSerializer.LoadPlistFromFile(pathToFile, plistSettings);
            language = (string)plistSettings["Language"];
        }
        else language = "EN";

        // Добавлен в UNITY отсюда: Mac
        string pathConfig = PathUtils.GetPathConfig();
        pathToFile =  pathConfig+ @"/Config.plist";
        Hashtable plistConfig = new Hashtable();
        if (System.IO.File.Exists(pathToFile))
        {
            PListSerializer.LoadPlistFromFile(pathToFile, plistConfig);
            // FullScreen is read unconditionally, while Language only overrides when it is
            // non-empty.
            fullScreen = (bool)plistConfig["FullScreen"];
            string configLanguage = (string)plistConfig["Language"];
            if (!string.IsNullOrEmpty(configLanguage))
                language = configLanguage;
            O_Menu.language = language;
        }
        else
            fullScreen = true; //Значение, если конфиуг грузанулся с ошибкой

        CallNativeCode.ShowDashboard();
        // Оставлено до перспективы
        O_Menu.SetPathes();
        // Set again here so O_Menu.language is filled even when Config.plist is missing.
        O_Menu.language = language;

        // Runs last, after the language has been decided.
        text.Load();
    }

    /// <summary>
    /// Static so the flag survives across the two OnApplicationQuit passes.
    /// </summary>
    static bool quitAsked;
    void OnApplicationQuit()
    {
        // the second pass, asked by Quit() below, lets the application quit
        if (quitAsked) return;
        quitAsked = true;
        // The first quit request is cancelled so the play.url file can be opened before Quit asks
        // to quit again.
        Application.CancelQuit();
        if (System.IO.File.Exists(Application.dataPath + @"/../play.url") && !Application.isEditor)
        {
            if(Stat.isLog) Debug.Log("Do open URL from " + Application.dataPath + @"/../play.url");
            Application.OpenURL("file:///" + Application.dataPath + @"/../play.url");
        }
        Quit();
    }

    // Процедура выгрузки из игры, для вставки в код источника игры
    public static void Quit()
    {
        // Writes windowed 640x480 into the Unity screen-manager PlayerPrefs keys, then quits; if
        // Quit is called before OnApplicationQuit, the first pass still cancels once and calls
        // Quit a second time.
        PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
        PlayerPrefs.SetInt("Screenmanager Resolution Height", 480);
        PlayerPrefs.SetInt("Screenmanager Resolution Width", 640);
        Application.Quit();
    }
}
