/*
 * Opens the fourth and fifth tutorial panels; opening the fifth also sets entry 1 of DataManager's
 * tutorial flags to true.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static bool puffTutorial;

    public GameObject tutorial4Panel;
    public GameObject tutorial5Panel;

    public void Tutorial_4_Boxcard0()
    {
        tutorial4Panel.SetActive(true);
    }

    public void Tutorial_5_Boxcard1()
    {
        tutorial5Panel.SetActive(true);
        DataManager.Instance.tutorial[1] = true;
    }
}
