/*
 * A menu component whose static hook, U_M_BuyNowELVINEX, takes no action.
 */
using UnityEngine;

public class O_M_BuyNowELVINEX : MonoBehaviour
{
public static void U_M_BuyNowELVINEX()
    {
    }
}
