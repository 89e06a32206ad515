/*
 * Explodes when a player touches it, adds a 炸弹 buffer with a bomb effect and removes itself, while
 * Update keeps it facing against the camera's horizontal forward. In single play, the touching
 * player also gets an impulse directed away from the bomb. In networked play, AddBufferAndDestory
 * first calls BombMe. BombMe checks only the local player's distance and, within f_AttackRange,
 * sends an attack message with the x/z offset and f_Weight. The buffer and effects then go on the
 * player passed in.
 */
using UnityEngine;

public class NormalBombController : cls_Prop
{
    public string s_Annoucement2 = "你在爆炸范围内受到影响!";
    /// <summary>
    /// Push strength. The normalized direction is scaled by it, so with the default 100 the impulse
    /// has magnitude 100.
    /// </summary>
    public float f_Weight=100;
    /// <summary>
    /// Seconds that the 炸弹 buffer lasts.
    /// </summary>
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
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement2);
        GameObject Bomb = AssetLoadManager.GetThis().InstantiateObject("Pr_NormalBomb_S");
        Bomb.transform.position = transform.position;
        Vector3 dir = other.gameObject.transform.position - transform.position;
        dir.y = other.gameObject.transform.position.y;
        dir = dir.normalized;
        // ForceMode.Impulse applies the whole push at once as a change in momentum, so heavier
        // bodies move less.
        other.gameObject.rigidbody.AddForce(dir * f_Weight,ForceMode.Impulse);
        other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.炸弹, f_BufferTime, 0, 0, Bomb);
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
        BombMe();
        GameObject Bomb = AssetLoadManager.GetThis().InstantiateObject("Pr_NormalBomb_S");
        Bomb.transform.position = transform.position;
        player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.炸弹, f_BufferTime, 0, 0, Bomb);
        GameObject boomEffect=AssetLoadManager.GetThis().InstantiateObject("Pr_Bomb_Effect");
        boomEffect.transform.position=transform.position;
        // The explosion effect is removed after one second.
        Destroy(boomEffect,1);
        Destroy(gameObject);
    }

    private void BombMe()
    {
        PlayerController3 me = LevelManager.GetThis().GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId);
        if (me)
        {


            Vector3 dis = me.gameObject.transform.position - transform.position;
            float f_dis = dis.magnitude;
            // Example: with the default range 7, a local player 5 units away is hit, while at 7 or
            // more nothing is sent. Only the x and z parts of the offset go into the message.
            if (f_dis < f_AttackRange)
            {
                LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement2);
                cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMassageBombAttack(dis.x,dis.z, f_Weight);
            }
        }
    }
}
