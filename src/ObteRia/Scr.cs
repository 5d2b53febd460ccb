/*
 * Switches the game window between fullscreen at the resolution captured when the class is first
 * used and a windowed size fitted to the desktop work area. ChangeRes is a coroutine guarded by
 * settingInProgress, so a call made while another change is running ends at once. It computes the
 * target size, waits frames around Screen.SetResolution, corrects the main camera for narrow
 * aspect ratios and records the resulting fullscreen state. GetDesktopSize and the string helpers
 * read the same captured resolution and the current screen.
 */
using System.Collections;
using UnityEngine;


namespace ObteRia
{
    public class Scr : MonoBehaviour
    {
        private static Resolution _selectedResolution;
		/// <summary>
		/// Screen.currentResolution is read once in the static initializer; _origK, its
		/// width-to-height ratio, keeps every windowed size at the same proportions.
		/// </summary>
		private static Resolution _origResolution = Screen.currentResolution;
        private static float _origK = (float)_origResolution.width / _origResolution.height;
		private static float k;
        public static bool settingInProgress = false;
      
        public static bool fullScreen = Screen.fullScreen;

		/// <summary>
		/// Преобразование из «Разрешение на мониторе» в строку.
		/// </summary>
		/// <returns>Строка вида 800x480@60</returns>
		/// <param name="r">Разрешение</param>
		public static string ResToStr(Resolution r)
		{
			return r.width+"x"+r.height+"@"+r.refreshRate;
		}

        /// <summary>
        /// Преобразование из «Разрешение на экране» в строку
        /// </summary>
        /// <returns>Строка вида 800x480:True</returns>
        public static string ScreenToStr()
        {
			return Screen.width+"x"+Screen.height+":"+Screen.fullScreen;
        }

        /// <summary>
        /// Настройка изменения окна при его моде.
        /// </summary>
        /// <param name="full">Если установлено в значение <c> true </c> всех рабочий стол нужен.</param>
        public static IEnumerator ChangeRes(bool full)
        {

            if (!settingInProgress)
            {
                settingInProgress = true;
                if (Stat.isLog)
                {
				Debug.Log(string.Format(" +++ Window: {0} Res: {1}", ScreenToStr(), ResToStr(Screen.currentResolution)));
                }
                if (!full)
                {
                    // Height snaps to the largest of 480, 600 or 768 strictly below the work-area
                    // height: h 900 gives 768, h 700 gives 600, h 500 gives 480, while 480 or less
                    // keeps h itself. Width follows from _origK, so a 1920x1080 original at height
                    // 768 yields 1365.
                    int h = Mathf.RoundToInt(WinAPI.GetDeskWorkRect().height);
                    _selectedResolution.height = h;
                    if (h > 480) _selectedResolution.height = 480;
                    if (h > 600) _selectedResolution.height = 600;
					if (h > 768) _selectedResolution.height = 768;

					_selectedResolution.width=Mathf.RoundToInt(_selectedResolution.height*_origK);
                }
                else
                {
                    _selectedResolution = _origResolution;
                }

                // The frame waits let the new size take effect before Screen.width and
                // Screen.height are logged and used for the camera.
                yield return new WaitForEndOfFrame();
                Screen.SetResolution(_selectedResolution.width, _selectedResolution.height, full);
                yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
                if (Stat.isLog)
                {
				Debug.Log(string.Format(" === Calc: {0} New Window: {1}", ResToStr(_selectedResolution), ScreenToStr()));
                }

				if (Camera.main != null)
				{
					k = (float)Screen.width / Screen.height;
					// Below a 4:3 ratio the horizontal scale is forced to what a 4:3 screen would
					// get, m00 = m11 * 0.75; at a 1.25 ratio the normal m00 of m11 * 0.8 becomes
					// m11 * 0.75.
					if (k < 1.3333334f)
					{
						Matrix4x4 sclmat = Camera.main.projectionMatrix;
						sclmat[0, 0] = sclmat[1, 1] * 0.75f;
						Camera.main.projectionMatrix = sclmat;
					}
				}

                // On macOS the saved startup settings are set to windowed 640x480, whatever mode
                // was just applied.
                if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
                {
                    PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
                    PlayerPrefs.SetInt("Screenmanager Resolution Height", 480);
                    PlayerPrefs.SetInt("Screenmanager Resolution Width", 640);
                }

				if(full!=Screen.fullScreen) {
					Debug.Log(" !!! "+full+"->"+Screen.fullScreen);
				}
                fullScreen = Screen.fullScreen;
                settingInProgress = false;
            }
        }

        public static Vector2 GetDesktopSize()
        {
            return new Vector2(_origResolution.width, _origResolution.height);
        }
    }
}
