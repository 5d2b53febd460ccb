/*
 * Shows an on-screen panel with how many loaded objects of several Unity types exist, so counts
 * that keep growing can be spotted. Update stores in levelAmount how many direct children the
 * object at "/_Gameplay/Level" has, and OnGUI shows that number next to the type counts when
 * showCounts is set.
 */
using UnityEngine;

/// <summary>
/// Обычный класс, который следит за текстурами, нагло уходящими в запас от сборщика с помощью Resources.FindObjectsOfTypeAll(typeof...) и т.д.
/// </summary>
public class DetectLeaks : MonoBehaviour
{
    public bool showCounts;
    public int fpsCollect = 30;
    GameObject level;

    void OnGUI()
    {
        if (showCounts)
        {
            // The 140 by 400 panel sits in the bottom-right corner: on a 1920 by 1080 screen it
            // starts at x 1780, y 680.
            int w = 140; int h = 400;
            int x = Screen.width - w;
            int y = Screen.height - h;
            GUILayout.BeginArea(new Rect(x, y, w, h));
            // Area-local coordinates, so the box fills the whole panel as a backdrop.
            GUI.Box(new Rect(0, 0, w, h), string.Empty);
            // Each label runs a fresh search over all loaded objects on every OnGUI call.
            GUILayout.Label("All: " + Resources.FindObjectsOfTypeAll(typeof(Object)).Length);
            GUILayout.Label("Textures: " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
            GUILayout.Label("AudioClips: " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
            GUILayout.Label("Meshes: " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
            GUILayout.Label("Materials: " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
            GUILayout.Label("GameObjects: " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
            GUILayout.Label("Components: " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
            GUILayout.Label("Fonts: " + Resources.FindObjectsOfTypeAll(typeof(Font)).Length);
            GUILayout.Label("ScriptableObjects: " + Resources.FindObjectsOfTypeAll(typeof(ScriptableObject)).Length);
            GUILayout.Label("AnimationClips: " + Resources.FindObjectsOfTypeAll(typeof(AnimationClip)).Length);
            GUILayout.Label("AssetBundles: " + Resources.FindObjectsOfTypeAll(typeof(AssetBundle)).Length);
            GUILayout.Label("Flares: " + Resources.FindObjectsOfTypeAll(typeof(Flare)).Length);
            GUILayout.Label("PhysicMaterial: " + Resources.FindObjectsOfTypeAll(typeof(PhysicMaterial)).Length);
            GUILayout.Label("Shader: " + Resources.FindObjectsOfTypeAll(typeof(Shader)).Length);
            GUILayout.Label("levelAmount: " + levelAmount);
            GUILayout.Label("TextAsset: " + Resources.FindObjectsOfTypeAll(typeof(TextAsset)).Length);
            GUILayout.Label("maxQueuedFrames: " + QualitySettings.maxQueuedFrames);
            GUILayout.EndArea();
        }
    }
    int levelAmount;
    float dTime;

    void Update()
    {
        // The path is looked up every frame; the leading slash requires a root object named
        // _Gameplay.
        level = GameObject.Find("/_Gameplay/Level");
        if (level != null)
        {
            // Reset only when the object is found, so if it vanishes the last count stays shown.
            // Only direct children are counted.
            levelAmount = 0;
            foreach (Transform child in level.transform)
            {
                levelAmount++;
            }
        }
    }

    void Start()
    {
    }
}
