/*
 * Shortens the supply ad wait by the time SaveAndLoad reports as passed, never going below zero.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public void InitReduceTimerForSupply()
    {
        DataManager.Instance.supplyAdsLeftTime = Mathf.Max(DataManager.Instance.supplyAdsLeftTime - SaveAndLoad.Instance.CalculateDifferenceTime(), 0);
    }
}
