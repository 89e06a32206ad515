/*
 * A confirmation popup that enables the purchase camera while open. Both callbacks only destroy
 * it, and OnDestroy restores the camera.
 */
using UnityEngine;

public class UI_TodayRewordConfirm : MonoBehaviour
{


    public GameObject m_productPos;
    void OnCallBackBuyEquip()
    {
        Destroy(gameObject);
    }

    // 取消
    void OnCallBackCancel()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        UICamera.SetEnableCameraByTag("Camera_purchase");
    }

    void OnDestroy()
    {
        UICamera.ReturnBackUICameraEX();
    }
}
