/*
 * A menu component whose static hook, SendRetrievedAchievements, takes no action.
 */
using UnityEngine;

public class O_M_Achievements : MonoBehaviour
{
public static void SendRetrievedAchievements()
    {
    }
}
