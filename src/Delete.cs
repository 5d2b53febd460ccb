/*
 * Releases the objects, textures and materials of a finished level or mini-game. Level reports the
 * level end through CallNativeCode and requests an achievements send. It then walks the direct
 * children of the scene object named "_Gameplay" and picks a cleanup branch by each child's name.
 * Level branches hand the child to LevelChild, which routes its own children to Piece, FieldPlane
 * or direct destruction, while mini-game branches destroy the assets held in the static fields of
 * the matching O_MiniGame class. A forced garbage collection ends the pass.
 */
using UnityEngine;
/// <summary>
/// Class Delete - освобождает ресурсы уровня и мини-игр по окончании уровня.
/// </summary>
public class Delete : MonoBehaviour
{
    void Update()
    {

    }
    void Start()
    {
    }


    /// <summary>
    /// Expects an active object named "_Gameplay" in the scene, since GameObject.Find only returns
    /// active objects.
    /// </summary>
    public static void Level()
    {
        GameObject gamePlay = GameObject.Find("_Gameplay");
        // The end of the level is reported before anything is destroyed, passing the current game
        // mode and the episode and level numbers converted to uint.
        CallNativeCode.FA_EndLevel(O_Gameplay.gameMode, (uint)BG.episode, (uint)O_Gameplay.currentLevel);


        BG.stopAnim = 0;

        //запрос на посылку текущих данных об ачивках для синхронизации
        O_M_Achievements.SendRetrievedAchievements();

        // Object.Destroy only takes effect at the end of the frame, so destroying a child inside
        // this loop does not disturb the iteration over gamePlay.transform; the same holds for the
        // loop in LevelChild.
        foreach (Transform child in gamePlay.transform)
        {
            GameObject childGO = child.gameObject;
            string obN = childGO.name;
            switch (obN)
            {
                // Textures and materials are assets separate from the GameObjects that use them
                // and are not removed with those objects, so the branches destroy them explicitly
                // in addition to the child itself.
                case "Level":
                    // The two O_Level textures are released only on the "Level" branch; "LevelHO"
                    // goes straight to the child cleanup.
                    Object.Destroy(O_Level.artefTexture);
                    Object.Destroy(O_Level.demonTexture);
                    LevelChild(childGO);
                    Object.Destroy(childGO);
                    break;
                case "LevelHO":
                    LevelChild(childGO);
                    Object.Destroy(childGO);
                    break;
                //==============
                // экран игр
                //==============
                case "MiniGame1":
                    // GetLength(0) of a one-dimensional array equals its Length, so each loop
                    // destroys every element the mini-game keeps in that static array.
                    for (int i = 0; i < O_MiniGame1.butterflies.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame1.butterflies[i]);
                    }
                    for (int i = 0; i < O_MiniGame1.objects.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame1.objects[i]);
                    }
                    for (int i = 0; i < O_MiniGame1.textures.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame1.textures[i]);
                    }
                    for (int i = 0; i < O_MiniGame1.materials.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame1.materials[i]);
                    }
                    Object.Destroy(O_MiniGame1.plane);
                    Object.Destroy(O_MiniGame1.butterfly);
                    Object.Destroy(O_MiniGame1.butterflyTarget);
                    Object.Destroy(O_MiniGame1.tex);
                    Object.Destroy(O_MiniGame1.tex1);
                    Object.Destroy(O_MiniGame1.tex2);
                    Object.Destroy(O_MiniGame1.mater);
                    Object.Destroy(O_MiniGame1.mater2);
                    Object.Destroy(childGO);
                    break;
                case "MiniGame2":
                    for (int i = 0; i < O_MiniGame2.flowers.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame2.flowers[i]);
                    }
                    for (int i = 0; i < O_MiniGame2.objects.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame2.objects[i]);
                    }
                    for (int i = 0; i < O_MiniGame2.textures.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame2.textures[i]);
                    }
                    for (int i = 0; i < O_MiniGame2.materials.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame2.materials[i]);
                    }
                    Object.Destroy(O_MiniGame2.flower);
                    Object.Destroy(O_MiniGame2.flowerTarget);
                    Object.Destroy(O_MiniGame2.plane);
                    Object.Destroy(O_MiniGame2.tex);
                    Object.Destroy(O_MiniGame2.tex2);
                    Object.Destroy(O_MiniGame2.mater);
                    Object.Destroy(O_MiniGame2.mater2);
                    Object.Destroy(childGO);
                    break;
                case "MiniGame3":
                    for (int i = 0; i < O_MiniGame3.Clevers.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame3.Clevers[i]);
                    }
                    for (int i = 0; i < O_MiniGame3.Objects.GetLength(0); i++)
                    {
                        Object.Destroy(O_MiniGame3.Objects[i]);
                    }
                    Object.Destroy(O_MiniGame3.clever);
                    Object.Destroy(childGO);
                    break;
                case "MiniGame4":
                    // The counts are read once before each loop, which has the same effect as
                    // reading GetLength(0) in the loop condition as the other branches do.
                    int count_tex = O_MiniGame4.textures.GetLength(0);
                    for (int i = 0; i < count_tex; ++i)
                    {
                        Object.Destroy(O_MiniGame4.textures[i]);
                    }
                    int count_mat = O_MiniGame4.materials.GetLength(0);
                    for (int i = 0; i < count_mat; ++i)
                    {
                        Object.Destroy(O_MiniGame4.materials[i]);
                    }
                    int count_flover = O_MiniGame4.flowers_obj.GetLength(0);
                    for (int i = 0; i < count_flover; ++i)
                    {
                        Object.Destroy(O_MiniGame4.flowers_obj[i]);
                    }
                    int count_schit = O_MiniGame4.shields.GetLength(0);
                    for (int i = 0; i < count_schit; ++i)
                    {
                        Object.Destroy(O_MiniGame4.shields[i]);
                    }
                    Object.Destroy(O_MiniGame4.soldier1);
                    Object.Destroy(O_MiniGame4.soldier2);
                    Object.Destroy(O_MiniGame4.soldier3);
                    Object.Destroy(O_MiniGame4.soldier4);
                    Object.Destroy(O_MiniGame4.bita);
                    Object.Destroy(O_MiniGame4.fireball);
                    Object.Destroy(O_MiniGame4.smoky);
                    Object.Destroy(O_MiniGame4.bug);
                    Object.Destroy(childGO);
                    break;

                case "MiniGame5":
                    int count_mat5 = O_MiniGame5.materials.GetLength(0);
                    for (int i = 0; i < count_mat5; ++i)
                    {
                        Object.Destroy(O_MiniGame5.materials[i]);
                    }
                    int count_tex_bee = O_MiniGame5.textures_bee.GetLength(0);
                    for (int i = 0; i < count_tex_bee; ++i)
                    {
                        Object.Destroy(O_MiniGame5.textures_bee[i]);
                    }
                    int count_mat_bee = O_MiniGame5.materials_bee.GetLength(0);
                    for (int i = 0; i < count_mat_bee; ++i)
                    {
                        Object.Destroy(O_MiniGame5.materials_bee[i]);
                    }
                    int count_life = O_MiniGame5.life.GetLength(0);
                    for (int i = 0; i < count_life; ++i)
                    {
                        Object.Destroy(O_MiniGame5.life[i]);
                    }

                    Object.Destroy(O_MiniGame5.bee_plane);
                    Object.Destroy(O_MiniGame5.mat_bee);
                    Object.Destroy(O_MiniGame5.honey);
                    Object.Destroy(childGO);
                    break;

                case "MiniGame6":

                    int count_freezeObj = O_MiniGame6.freeze_obj.GetLength(0);
                    for (int i = 0; i < count_freezeObj; ++i)
                    {
                        Object.Destroy(O_MiniGame6.freeze_obj[i]);
                    }
                    Object.Destroy(O_MiniGame6.snow_comp);
                    Object.Destroy(O_MiniGame6.mat_generator);
                    Object.Destroy(O_MiniGame6.mat_ice);
                    Object.Destroy(O_MiniGame6.princ);
                    Object.Destroy(O_MiniGame6.snowflake);
                    Object.Destroy(O_MiniGame6.trail);
                    Object.Destroy(O_MiniGame6.plane);
                    Object.Destroy(childGO);
                    break;

                //==============
                // Текстура-головоломка
                //==============
                case "MiniGame7":
                    int mSCount = O_MiniGame7.mat_mask.GetLength(0);
                    for (int i=0;i < mSCount; ++i)
                    {
                        Object.Destroy(O_MiniGame7.mat_mask[i]);
                    }

                    // Each card carries three materials of its own, plain, fixed and selected, and
                    // all three are destroyed per card; the card entries themselves are left as
                    // they are.
                    int cardsCount = O_MiniGame7.cards.GetLength(0);
                    for (int i = 0; i < cardsCount; ++i)
                    {
                        Object.Destroy(O_MiniGame7.cards[i].mat);
                        Object.Destroy(O_MiniGame7.cards[i].mat_fixed);
                        Object.Destroy(O_MiniGame7.cards[i].mat_selected);
                    }
                    Object.Destroy(O_MiniGame7.comp);
                    Object.Destroy(O_MiniGame7.sel1_comp);
                    Object.Destroy(O_MiniGame7.sel2_comp);
                    Object.Destroy(O_MiniGame7.puzzle_texture);
                    Object.Destroy(childGO);
                    break;

                // Children with any other name are kept unchanged.
                default:
                    break;
            }
        };

        // The managed collection runs once every destroy call is queued; the destroyed native
        // objects themselves are removed at the end of the frame, after this call.
        System.GC.Collect();


    }
    /// <summary>
    /// Sorts the children of a level object by name: "piece" goes to Piece, "fieldPlane" to
    /// FieldPlane, and a name beginning with "HO" has its renderer's material and main texture
    /// destroyed along with the object. The checks are separate ifs rather than else-ifs, so each
    /// child is tested against all three, but neither "piece" nor "fieldPlane" starts with "HO", so
    /// at most one matches.
    /// </summary>
    public static void LevelChild(GameObject obj)
    {
        foreach (Transform child in obj.transform)
        {
            GameObject childGO = child.gameObject;
            string obN;
            obN = childGO.name;

            if (obN == "piece")
            {
                Delete.Piece(childGO);
            }
            if (obN == "fieldPlane")
            {
                Delete.FieldPlane(childGO);
            }
            if (obN.Substring(0, 2) == "HO")
            {
                // The material and its main texture are queued for destruction together with the
                // child, since they would otherwise outlive the GameObject.
                Material tMat = childGO.renderer.material;
                Texture tt = tMat.mainTexture;

                Object.Destroy(tt);
                Object.Destroy(tMat);
                Object.Destroy(childGO);
            }
        }
    }
    /// <summary>
    /// Only the GameObject is destroyed; its materials and textures are not touched here.
    /// </summary>
    public static void Piece(GameObject obj)
    {
        Object.Destroy(obj);
    }
    /// <summary>
    /// The BoxCollider is removed at once with DestroyImmediate, whose true argument allows this
    /// even for an asset, while the O_FieldPlane script and the object follow at the end of the
    /// frame. GetComponent by string returns null when the object has no such component, which the
    /// if checks for the collider.
    /// </summary>
    public static void FieldPlane(GameObject obj)
    {
        if (obj.GetComponent("BoxCollider") != null)
        {
            Object.DestroyImmediate(obj.GetComponent("BoxCollider"), true);
        }
        O_FieldPlane scrF = obj.GetComponent("O_FieldPlane") as O_FieldPlane;
        Object.Destroy(scrF);
        Object.Destroy(obj);
    }
}
