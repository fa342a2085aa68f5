// Example host: an on-screen gun button as a click sees it — a click holds the GunController button for holdTime seconds.
using BralaDor.Controllers;
using UnityEngine;

public class HoldButton : MonoBehaviour
{
    public string gunButton;
    public float holdTime = 0.5f;

    public void Click()
    {
        GunController.s_Instance.ButtonDown(gunButton);
        CancelInvoke();
        Invoke("Release", holdTime);
    }

    void Release()
    {
        GunController.s_Instance.ButtonUp(gunButton);
    }
}
