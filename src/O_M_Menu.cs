/*
 * Runs the main menu. Start fills the button labels, finds the buttons and decorations under this
 * object, and destroys those the current O_Menu.ourPlatform does not use. Update then highlights
 * the remaining buttons per platform, dispatches whatever O_Cursor reported as clicked, and spawns
 * random flashes. O_Clicked handles a click by name: most cases prepare the target submenu through
 * its static U_M_ method, hand over to UMenu.MenuOb, and clear O_Cursor.globalClickedObject. The
 * static U_M_Menu refreshes the buy and rate buttons through static references that Start fills,
 * so it relies on Start having run.
 */
using UnityEngine;

public class O_M_Menu : MonoBehaviour
{
	/// <summary>
	/// Child object names, matched against the clicked object's name in O_Clicked and passed to
	/// UMenu.SetButton and Utilites.SetText; renaming a scene object means changing it here too.
	/// </summary>
	public const string bOptionsName = "bOptions";
	public const string bAdventureName = "bAdventure";
	public const string bQuitName = "bQuit";
	public const string bScoresName = "bScores";
	public const string bProfilesName = "bProfiles";
	public const string bExtrasName = "bExtras";
	public const string bFreeGamesName = "bFreeGames";
	public const string bElvinexGamesName = "bElvinexGames";
	public const string bRateItNowName = "bRateItNow";
	public const string bBuyNowName = "bBuyNow";
	public const string biSplashName = "biSplash";
		
	private GameObject bAdventure, bScores, bFreeGames;
	private GameObject bOptions;
    private GameObject bQuit, bProfiles, bExtras, bHelp;
    private GameObject borderQuit, borderPlayer, bElvinexGamesLight, bElvinexGames;
    /// <summary>
    /// Static so the static U_M_Menu can reach them.
    /// </summary>
    public static GameObject bRateItNow, bBuyNow, biSplash;
    public static GameObject borderBuyNow, diamR_BuyNow, borderIconBuyNow, buyNowSparks;

    /// <summary>
    /// permitAlreadyPurch is true when CallNativeCode.AppAlreadyPurchased returned false; it
    /// decides whether the buy button and sparks show. permitAlreadyRated works the same way for
    /// the rate button.
    /// </summary>
    public static bool permitAlreadyPurch = false;
    public static bool permitAlreadyRated = false;

    public static string stringWelcome;
    public string clickedName;

    public static GameObject playerNameM;
    public string hisName;
	/// <summary>
	/// Path prefix for children under the "M_Menu" child.
	/// </summary>
	private string menuChildName = "M_Menu/";
    /// <summary>
    /// flashTime stamps the last flash pick and flashTime2 is the random 0.6 to 0.8 second wait
    /// before the next.
    /// </summary>
    private float flashTime = 0;
    private float flashTime2 = 0;
    private int flashCount = 0;
    /// <summary>
    /// Previous pick, used to avoid the same flash twice in a row.
    /// </summary>
    private int flashCountOLD = 0;

    //-------------------------------------------------- 
    void Update()
    {	
		if(O_Menu.cheats)
			O_Cheats();

        UMenu.ButtonLight(bAdventure);
        UMenu.ButtonLight(bOptions);

        // Each branch only touches objects that Start leaves alive for that platform.
        switch (O_Menu.ourPlatform)
        {
            case Platform.AppStore:
                // A subscription hides the biSplash button every frame.
                if (CallNativeCode.AppAlreadySubscription())
                {
                    Utilites.HS_Diam(biSplash, false);
                }

                O_BuyNowBFG();
				UMenu.ButtonLight(bExtras);
                UMenu.ButtonLight(bFreeGames);
                break;
            
            case Platform.MacApp:
                UMenu.ButtonLight(bProfiles);
                UMenu.ButtonLight(bQuit);
                UMenu.ButtonLight(bExtras);
                break;

            case Platform.MSM4A:
                UMenu.ButtonLight(bProfiles);
                UMenu.ButtonLight(bQuit);
                UMenu.ButtonLight(bExtras);

                // When resolutionValue is true, Start has destroyed bBuyNow, so it is highlighted
                // only when false.
                if (!O_Menu.resolutionValue)
                {
                    UMenu.ButtonLight(bBuyNow);
                }

                // Подсветка ссылки на сайт
                if (O_Cursor.globalPicketObject == bElvinexGames)
                {
                    // The link highlight shows only while the cursor is over the link button.
                    bElvinexGamesLight.renderer.enabled = true;
                }
                else
                {
                    bElvinexGamesLight.renderer.enabled = false;
                }
                break;
        }
        // Непрерывная обработка щелчков мыши
        if (O_Cursor.globalClickedObject)
        {
            // Re-dispatched each frame while set; every handled name clears it, so one click
            // triggers one action, but an unlisted name stays set.
            O_Clicked(O_Cursor.globalClickedObject.name);
        }

        Flash();
    }

    //-------------------------------------------------- Покупка игры
    private void O_BuyNowBFG()
    {
        // Sparks follow permitAlreadyPurch and are toggled only when their state differs.
        if (permitAlreadyPurch)
        {
            UMenu.ButtonLight(bBuyNow);

            if (!buyNowSparks.active)
            {
                buyNowSparks.active = true;
            }
        }
        else
        {
            if (buyNowSparks.active)
            {
                buyNowSparks.active = false;
            }
        }
    }

    private void O_Cheats()
    {
    }

    void Flash()
    {
        // After each random wait a new pick in 0 to 20 is drawn, since the integer Random.Range
        // excludes its upper bound.
        if (Time.time - flashTime > flashTime2)
        {
            flashTime = Time.time;
            flashTime2 = Random.Range(0.6f, 0.8f);
            flashCount = Random.Range(0, 21);
            // A repeat is bumped by one: previous 7, draw 7, result 8. A repeated 20 becomes 21,
            // and 0 and 21 match no case, so no flash appears.
            if (flashCount == flashCountOLD)
                flashCount++;
            flashCountOLD = flashCount;
            switch (flashCount)
            {
                // Each of cases 1 to 20 calls Create.Flash with its own fixed arguments and this
                // menu as the last argument.
                case 1: Create.Flash(3.94f, 1.75f, 1f, 0, gameObject); break;
                case 2: Create.Flash(1.12f, 1.77f, 1f, 0, gameObject); break;
                case 3: Create.Flash(0.48f, 1.57f, 1f, 0, gameObject); break;
                case 4: Create.Flash(3.92f, -1.65f, 1f, 0, gameObject); break;
                case 5: Create.Flash(4.31f, -2.56f, 1f, 0, gameObject); break;
                case 6: Create.Flash(1.00f, -1.69f, 1f, 0, gameObject); break;
                case 7: Create.Flash(-1.67f, -2.52f, 1f, 0, gameObject); break;
                case 8: Create.Flash(-4.52f, -2.78f, 1f, 0, gameObject); break;
                case 9: Create.Flash(0.14f, -3.71f, 1f, 0, gameObject); break;
                case 10: Create.Flash(4.32f, 3.36f, 1f, 0, gameObject); break;
                case 11: Create.Flash(3.04f, 2.58f, 1f, 0, gameObject); break;
                case 12: Create.Flash(0.92f, 1.26f, 1f, 0, gameObject); break;
                case 13: Create.Flash(3.67f, 1.25f, 1f, 0, gameObject); break;
                case 14: Create.Flash(1.62f, -2.16f, 1f, 0, gameObject); break;
                case 15: Create.Flash(3.68f, -2.97f, 1f, 0, gameObject); break;
                case 16: Create.Flash(-4.66f, 3.64f, 1f, 0, gameObject); break;
                case 17: Create.Flash(4.84f, -3.32f, 1f, 0, gameObject); break;
                case 18: Create.Flash(3.71f, -3.00f, 1f, 0, gameObject); break;
                case 19: Create.Flash(4.41f, 1.28f, 1f, 0, gameObject); break;
                case 20: Create.Flash(1.69f, 2.77f, 1f, 0, gameObject); break;
            }
        }
    }

    //-------------------------------------------------- Обработка щелчков мыши
    void O_Clicked(string name)
    {
        switch(name)
        {
            // Оценить игру на Apple Store
            case bRateItNowName:
                // Every case that changes screens passes the current menu, the target menu, a
                // slide direction and a UP value to UMenu.MenuOb.
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_RateItNow, U_Dict.Left, UP.RateItNow);
                O_Cursor.globalClickedObject = null;
                break;
            // Купить игру
            case bBuyNowName:
                // On MacApp neither case matches, so the click is only cleared.
                switch (O_Menu.ourPlatform)
                {
                    case Platform.AppStore:
                        UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_BuyNow, U_Dict.Left, UP.BuyNow);
                        break;

                    case Platform.MSM4A:
                        O_M_BuyNowELVINEX.U_M_BuyNowELVINEX();
                        UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_BuyNowELVINEX, U_Dict.Left, UP.BuyNowELVINEX);
                        break;
                }
                O_Cursor.globalClickedObject = null;
                break;
            // Перейти по ссылке на сайт - только MSM
            case bElvinexGamesName:
                // Hands the site link to Application.OpenURL.
                Application.OpenURL("http://www.studio.example/");
                O_Cursor.globalClickedObject = null;
                break;
            // Достижения игрока
			case bScoresName:
                // Each submenu is prepared with its static U_M_ method before UMenu.MenuOb shows
                // it.
                O_M_Scores.U_M_Scores();
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Scores, U_Dict.Right, UP.Scores);
				O_Cursor.globalClickedObject = null;
				break;
            // "Скриншоты и другие особенности"
			case bExtrasName:
                O_M_Extras.U_M_Extras();
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Extras, U_Dict.Right, UP.Extras);
				O_Cursor.globalClickedObject = null;
				break;
            // Вызов страницы "Отзыва" в Apple Store
            case biSplashName:
                // These two buttons call native code instead of switching menus.
                CallNativeCode.biSplash();
                O_Cursor.globalClickedObject = null;
                break;
            // Вызов страницы других игр
            case bFreeGamesName:
                CallNativeCode.bMoreGames();
                O_Cursor.globalClickedObject = null;
                break;
            // Выбор игрока
			case bProfilesName:
                O_M_Profiles.U_M_Profiles();
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Profiles, U_Dict.Down, UP.Profiles);
				O_Cursor.globalClickedObject = null;
				break;
            // Настройки игры
			case bOptionsName:
                O_M_Options.U_M_Options();
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Options, U_Dict.Up, UP.Options);
				O_Cursor.globalClickedObject = null;
				break;
            // Начало игры
			case bAdventureName:
                // PlayerToGameplay runs before adventureScore is read; a score of 0 sends the
                // player to difficulty selection, any other score to the adventure menu.
                Player.PlayerToGameplay();
                if (Player.adventureScore == 0)
                {
                    O_M_Difficulty.U_M_Difficulty();
                    UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Difficulty, U_Dict.Left, UP.Difficulty);
                }
                else
                {
                    O_M_Adventure.U_M_Adventure();
                    UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Adventure, U_Dict.Left, UP.Adventure);
                }
                O_Cursor.globalClickedObject = null;
				break;
            // Вызов страницы меню "Выход"
            case bQuitName:
                // Opens the quit menu; nothing quits here.
                UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Quit, U_Dict.Up, UP.Quit);
				O_Cursor.globalClickedObject = null;
                break;
        }
    }

    //-------------------------------------------------- Отображение меню по платформам
    public static void U_M_Menu()
    {
        // On AppStore the rate and buy decorations follow the native answers, e.g. AppAlreadyRated
        // false makes permitAlreadyRated true and shows the rate button.
        switch (O_Menu.ourPlatform)
        {
            case Platform.AppStore:
                permitAlreadyRated = !CallNativeCode.AppAlreadyRated();
                Utilites.HS_Diam(bRateItNow, permitAlreadyRated);

                permitAlreadyPurch = !CallNativeCode.AppAlreadyPurchased();
                Utilites.HS_Button(bBuyNow, permitAlreadyPurch);
                Utilites.HS_Diam(borderBuyNow, permitAlreadyPurch);
                Utilites.HS_Diam(diamR_BuyNow, permitAlreadyPurch);
                Utilites.HS_Diam(borderIconBuyNow, permitAlreadyPurch);
                break;

            case Platform.MacApp:
                break;

            case Platform.MSM4A:
                // After the objects are destroyed, Unity's null check on bBuyNow makes later calls
                // skip this block.
                if (O_Menu.resolutionValue && bBuyNow != null)
                {
                    Utilites.HS_Diam(bBuyNow, false);
                    Utilites.HS_Diam(borderBuyNow, false);
                    Utilites.HS_Diam(diamR_BuyNow, false);
                    Utilites.HS_Diam(buyNowSparks, false);
                    Utilites.HS_Diam(borderIconBuyNow, false);
                    Destroy(bBuyNow);
                    Destroy(borderBuyNow);
                    Destroy(diamR_BuyNow);
                    Destroy(buyNowSparks);
                    Destroy(borderIconBuyNow);
                }
                break;
        }
    }

    /// <summary>
    /// Labels are set by button name and text key; the welcome string is read from text.tips.
    /// </summary>
    void AllText()
    {
        Utilites.SetText(bAdventureName, gameObject, "buttonAdventure", null);
        Utilites.SetText(bExtrasName, gameObject, "buttonExtras", null);
        Utilites.SetText(bOptionsName, gameObject, "buttonOptions", null);
        Utilites.SetText(bQuitName, gameObject, "buttonQuit", null);
        Utilites.SetText(bScoresName, gameObject, "buttonScores", null);
        Utilites.SetText(bProfilesName, gameObject, "buttonProfiles", null);
        Utilites.SetText(bBuyNowName, gameObject, "buttonUnlock", null);
        Utilites.SetText(bFreeGamesName, gameObject, "buttonFreeGames", null);
        stringWelcome = (string)text.tips["textWelcome"];
    }

    //-------------------------------------------------- 
    void Start()
    {
		// Resets the local position and sets the labels before the button lookups.
		transform.localPosition = new Vector3(0, 0, 0);
		Utilites.SetAnimDiam (gameObject);
        AllText();

        string mC = menuChildName;
        // An empty prefix finds the button directly under this object, while mC looks under the
        // "M_Menu" child.
        bAdventure = UMenu.SetButton(gameObject, "" , bAdventureName);
        bOptions = UMenu.SetButton(gameObject, "", bOptionsName);
        bQuit = UMenu.SetButton(gameObject, "", bQuitName);
        bScores = UMenu.SetButton(gameObject, "", bScoresName);
        bProfiles = UMenu.SetButton(gameObject, "", bProfilesName);
        bExtras = UMenu.SetButton(gameObject,  "", bExtrasName);
        bBuyNow = UMenu.SetButton(gameObject, "", bBuyNowName);
        bRateItNow = UMenu.SetButton(gameObject, mC, bRateItNowName);
        bFreeGames = UMenu.SetButton(gameObject, "", bFreeGamesName);
		biSplash = UMenu.SetButton(gameObject, mC, biSplashName);
		bElvinexGames = UMenu.SetButton(gameObject, mC, bElvinexGamesName);
        bElvinexGamesLight = gameObject.transform.Find(mC + "bElvinexGamesLight").gameObject;
        bElvinexGamesLight.renderer.enabled = false;
        borderQuit = gameObject.transform.Find(mC + "borderQuit").gameObject;
        borderPlayer = gameObject.transform.Find(mC + "borderPlayer").gameObject;
		borderBuyNow = gameObject.transform.Find(mC + "borderUnlock").gameObject;
		diamR_BuyNow = gameObject.transform.Find(mC + "diamR_Unlock").gameObject;
		borderIconBuyNow = gameObject.transform.Find(mC + "borderIconUnlock").gameObject;
		// The sparks and player name are found directly under this object, not under "M_Menu".
		buyNowSparks = gameObject.transform.Find("buyNowSparks").gameObject;
        playerNameM = gameObject.transform.Find("playerName").gameObject;

        switch (O_Menu.ourPlatform)
        {
            // AppStore drops the profile, scores, quit and site-link objects and the Snow child.
            case Platform.AppStore: // Для AppStore мак-версия убирается или блокируется все лишнее в ниже приведенном коде
                Destroy(bProfiles);
                Destroy(playerNameM);
                Destroy(bScores);
                Destroy(bQuit);
                Destroy(borderQuit);
                Destroy(borderPlayer);

                Destroy(bElvinexGames);
                Destroy(bElvinexGamesLight);

                Destroy(gameObject.transform.Find(menuChildName + "Snow").gameObject);
                break;

            // MacApp drops every store, rating, buy and site-link object.
            case Platform.MacApp:
                Destroy(biSplash);
                Destroy(bRateItNow);
                Destroy(bScores);
                Destroy(bFreeGames);
                Destroy(bBuyNow);
                Destroy(gameObject.transform.Find(menuChildName + "borderBFG").gameObject);
                Destroy(borderBuyNow);
                Destroy(diamR_BuyNow);
                Destroy(buyNowSparks);
                Destroy(borderIconBuyNow);

                Destroy(bElvinexGames);
                Destroy(bElvinexGamesLight);
                break;

            // MSM4A keeps the site link, and keeps the buy objects only while resolutionValue is
            // false.
            case Platform.MSM4A:
                Destroy(biSplash);
                Destroy(bRateItNow);
                Destroy(bScores);
                Destroy(bFreeGames);
                Destroy(gameObject.transform.Find(menuChildName + "borderBFG").gameObject); // Красная рамка
                if (O_Menu.resolutionValue)
                {
                    Destroy(bBuyNow);
                    Destroy(borderBuyNow);
                    Destroy(diamR_BuyNow);
                    Destroy(buyNowSparks);
                    Destroy(borderIconBuyNow);
                }
                break;
        }
    }
}
