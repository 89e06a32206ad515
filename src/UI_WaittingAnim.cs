/*
 * Shows a looping 23-frame loading sprite while the message-box camera is enabled. Start stores a
 * static reference to the instance, which DeleteWaittingUI uses to destroy it and clear the
 * reference.
 */
using UnityEngine;

public class UI_WaittingAnim : MonoBehaviour
{
    public GameObject go_Animation;

    private static UI_WaittingAnim waitting;

    private float frameDelta;
    private float f_time = 0;

    private static string str_anim = "Ui_Loading_Animetion_";


    public static UI_WaittingAnim GetWaitting() { return waitting; }



    public static void DeleteWaittingUI()
    {
        if (UI_WaittingAnim.waitting != null)
        {
            GameObject.Destroy(waitting.gameObject);
            waitting = null;
        }
    }


    // Use this for initialization
    void Start()
    {
        waitting = this;//初始化单例
        UICamera.SetEnableCameraByTag("Camera_messageBox");
        frameDelta = 1.0f / 23.0f;
    }

    void OnDestroy()
    {
        UICamera.ReturnBackUICamera();
    }

    void LoadingAnim()
    {
        f_time += Time.deltaTime;
        // At 23 frames per second the index cycles 1 to 23 each second. E.g. f_time 0.5 gives
        // (int)11.5 = 11, and 11 % 23 + 1 = 12.
        int i = (int)(f_time / frameDelta);
        i = i % 23 + 1;
        go_Animation.GetComponent<UISprite>().spriteName = str_anim + i;
        go_Animation.GetComponent<UISprite>().name = str_anim + i;

    }




    // Update is called once per frame
    void Update()
    {
        LoadingAnim();
    }

}
