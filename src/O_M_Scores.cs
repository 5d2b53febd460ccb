/*
 * A menu component with two static hooks, U_M_Scores and S_Scores, that take no action.
 */
using UnityEngine;

public class O_M_Scores : MonoBehaviour
{
public static void U_M_Scores()
    {
    }

public static void S_Scores()
    {
    }
}
