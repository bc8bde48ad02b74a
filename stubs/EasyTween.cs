// Stand-in for the asset-store EasyTween component: OpenCloseObjectAnimation toggles its GameObject
// between open (active) and closed (inactive), without the tween.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
