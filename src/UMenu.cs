/*
 * Helpers for the menu screens: switching between two menu objects through clones of each, setting
 * up clickable buttons and restyling a button by type and hover state. MenuOb first sends the new
 * menu level to O_Menu.menu and plays the transition sound. It then clones obj1 at the menu origin
 * and hides obj1, and clones obj2 at an offset chosen by the direction. Each clone loses its
 * trails, colliders and own O_ script and gets an O_MenuObClones component told the direction.
 */
using ObteRia;
using UnityEngine;

public class UMenu : MonoBehaviour
{

    public static void MenuOb(GameObject obj1, GameObject obj2, string direction, int mL)
    {
        O_Menu.menu.SendMessage("MenuLevel", mL);
        if (O_Audio.menu_go != null)
        {
            O_Audio.soundSource.PlayOneShot(O_Audio.menu_go);
        }

        if (obj1 != null)
        {
            O_Menu.findMenuObClones2Var = true;
            GameObject objTemp1 = (GameObject)Instantiate(obj1);
            objTemp1.SetActiveRecursively(true);
            Utilites.DestroyComponents(objTemp1, "TrailRenderer");
            Utilites.DestroyComponents(objTemp1, "BoxCollider");
            // The script removed from each clone is the one whose type name is "O_" plus the
            // source object's name.
            Object.Destroy(objTemp1.GetComponent("O_" + obj1.name));

            // O_MenuObClones is added before WhatDirection is sent, so the message has that
            // component as a receiver.
            objTemp1.AddComponent("O_MenuObClones");
            objTemp1.SendMessage("WhatDirection", direction);
            objTemp1.transform.parent = O_Menu.menu.transform;
            objTemp1.transform.localPosition = new Vector3(0, 0, 0);
            obj1.SetActiveRecursively(false);
        }

        if (obj2 != null)
        {
            O_Menu.findMenuObClonesVar = true;

            GameObject objTemp = (GameObject)Instantiate(obj2);
            objTemp.SetActiveRecursively(true);
            Utilites.DestroyComponents(objTemp, "TrailRenderer");
            Utilites.DestroyComponents(objTemp, "BoxCollider");

            Object.Destroy(objTemp.GetComponent("O_" + obj2.name));

            objTemp.AddComponent("O_MenuObClones");
            objTemp.SendMessage("WhatDirection", direction);
            objTemp.transform.parent = O_Menu.menu.transform;
            // The clone of obj2 is offset by 11 units on x for Left (-11) or Right (+11) and by
            // 7.25 on y for Up (-7.25) or Down (+7.25); any other direction string leaves it where
            // parenting put it. Unlike obj1, obj2 stays active.
            switch (direction)
            {
                case "Left":
                    objTemp.transform.localPosition = new Vector3(-11, 0, 0);
                    break;
                case "Right":
                    objTemp.transform.localPosition = new Vector3(11, 0, 0);
                    break;
                case "Up":
                    objTemp.transform.localPosition = new Vector3(0, -7.25f, 0);
                    break;
                case "Down":
                    objTemp.transform.localPosition = new Vector3(0, 7.25f, 0);
                    break;
            }
        }
    }
    public static void HideUnactiveChildren(GameObject obj, GameObject newObj)
    {
        string name = string.Empty;
        GameObject childGO;
        // name ends up as the name of the last child whose renderer is disabled, or stays empty
        // when there is none.
        foreach (Transform child in obj.transform)
        {
            childGO = child.gameObject;
            if (childGO.renderer && childGO.renderer.enabled == false) { name = childGO.name; }
        }

        foreach (Transform child in newObj.transform)
        {
            childGO = child.gameObject;
            if (childGO.name == name)
            {
            };
        }
    }

    /// <summary>
    /// Finds the child named childName + bName, makes it clickable with a BoxCollider and tints it
    /// red, the same colour ButtonLight uses for type 10.
    /// </summary>
    public static GameObject SetCheatsButton(GameObject parent, string childName, string bName)
    {
        GameObject gO = parent.transform.Find(childName + bName).gameObject;
        gO.AddComponent("BoxCollider");

        Utilites.EntityColor(gO, 1f, 0f, 0f, 1f);
        return gO;
    }

    public static GameObject SetButton(GameObject parent, string childName, string bName)
    {
        //Снижаем зависимость кода от глобального имени локаций на карте
        GameObject gO = parent.transform.Find(childName + bName).gameObject;
        gO.AddComponent("BoxCollider");

        return gO;
    }

    /// <summary>
    /// tip selects the style: -1 grey at x scale 0.6, 1 white at x 0.5, 10 red at x 0.5, 2 keeps
    /// the current colour, and any other value white at full scale. The scale is reset to 1 first,
    /// so each call sets an absolute size and repeated calls do not drift.
    /// </summary>
    public static void ButtonLight(GameObject button, int tip = 0)
    {
        Transform buttonscale = button.transform;
        buttonscale.localScale = new Vector3(1, 1, 1);
        switch (tip)
        {
            case -1:
                Utilites.EntityColor(button, 0.5f, 0.5f, 0.5f, 1f);
                buttonscale.localScale = new Vector3(0.6f, 1, 1);
                break;
            case 1:
                buttonscale.localScale = new Vector3(0.5f, 1, 1);
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;
            case 2:
                break;
            case 10: //[cheats]
                buttonscale.localScale = new Vector3(0.5f, 1, 1);
                Utilites.EntityColor(button, 1f, 0f, 0f, 1f);
                break;
            default:
                Utilites.EntityColor(button, 1f, 1f, 1f, 1f);
                break;
        }


        //если над кнопкой указатель мыши, то возвращаем.
        if (O_Cursor.globalPicketObject == button)
        {
            // Under the cursor a button grows slightly from its base: type 1 to 0.51 on x and 1.06
            // on y, type 10 to 0.518 on x with a lighter red, and types 0, 2 and any others to
            // 1.03 on every axis; type -1 does not react.
            switch (tip)
            {
                case -1:
                    break;
                case 1:
                    buttonscale.localScale = new Vector3(0.51f, 1.06f, 1.03f);
                    break;
                case 10: //[cheats]
                    buttonscale.localScale = new Vector3(0.518f, 1.08f, 1.03f);
                    Utilites.EntityColor(button, 1f, 0.1f, 0.1f, 1f);
                    break;
                default:
                    buttonscale.localScale = new Vector3(1.03f, 1.03f, 1.03f);
                    break;
            }
        }
    }
}
