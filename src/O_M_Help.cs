/*
 * A menu component whose static hook, U_M_Help, takes no action.
 */
using UnityEngine;

public class O_M_Help : MonoBehaviour
{
public static void U_M_Help()
    {
    }
}
