/*
 * A menu component whose static hook, U_M_Arcade, takes no action.
 */
using UnityEngine;

public class O_M_Arcade : MonoBehaviour
{
public static void U_M_Arcade()
    {
    }
}
