/*
 * Blinds players near it when it is touched, then removes itself, while Update keeps it facing
 * against the camera's horizontal forward. In single play it spawns a smoke effect for
 * f_BufferTime seconds and, if the camera's target is within f_AttackRange, blurs the main camera
 * for f_LastTime. In networked play, AddBufferAndDestory tests only the local player's distance.
 * If that player is close, it shows the smoke and adds a 蒙眼 buffer to the local player, not to the
 * one passed in.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class SmokeBombController : cls_Prop {

    public float f_LastTime = 3;
    public float f_BufferTime = 2;
    public float f_AttackRange = 7;
    void Update()
    {
        if (Camera.mainCamera)
        {
            transform.forward = new Vector3(-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z);
        }
    }
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        GameObject o1 = AssetLoadManager.GetThis().InstantiateObject("Pr_SmokeBomb_S");
        o1.transform.position = transform.position;
        Destroy(o1, f_BufferTime);
        // Distance is measured from the camera's target, not from the collider that touched the
        // bomb.
        Transform playerTransform = Camera.main.GetComponent<CameraSinglePlay>().cameraTarget;
        Vector3 dis = playerTransform.position - transform.position;

        float f_dis = dis.magnitude;
        if (f_dis < f_AttackRange)
        {
            SingleModeManager.GetThis().SetMainCameraBlur(f_LastTime);
        }
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        Destroy(gameObject);
    }
    /// <summary>
    /// 联机触发事件
    /// </summary>
    /// <param name="other"></param>
    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }
   
    public void AddBufferAndDestory(PlayerController3 player)
    {
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {
            GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Show_PropAlert(s_Annoucement);
        }
        PlayerController3 me = LevelManager.GetThis().GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId);
        if(me)
        {
            // Example: with the default range 7, a local player 6 units away is blinded for 3
            // seconds, while at exactly 7 nothing happens. In this path the smoke is spawned only
            // when the player is in range.
            if (f_AttackRange > (me.transform.position - transform.position).magnitude)
            {
                GameObject o1 = AssetLoadManager.GetThis().InstantiateObject("Pr_SmokeBomb_S");
                o1.transform.position = transform.position;
                Destroy(o1, f_BufferTime);
                me.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.蒙眼, f_LastTime, 0, 0,null);
            }
        }
        Destroy(gameObject);
    }
}
