/*
 * Knocks down a player who touches this prop, spawns a lightning effect that follows them and then
 * removes the prop. Update turns the prop every frame to face opposite the camera's horizontal
 * view direction. Single_Trigger acts at once. In networked play the pickup goes out as a message,
 * and AddBufferAndDestory knocks down the player it is given, with the alert shown only for the
 * local player.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class LightningController : cls_Prop {

    void Update()
    {
        if (Camera.mainCamera)
        {
            // Zeroing y keeps the prop upright, so it turns only around the vertical axis.
            transform.forward = new Vector3(-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z);
        }
    }
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        other.gameObject.GetComponent<SinglePlayerController>().LetPlayerFallDown();
        GameObject Lightning = AssetLoadManager.GetThis().InstantiateObject("Pr_Electric_01_S", other.transform.position, Quaternion.identity);
        // The effect is lifted 0.1 units and turned against the camera's horizontal right vector.
        // Its m_Target makes LightningEffectController keep it above the player.
        Lightning.transform.position += new Vector3(0, 0.1f, 0);
        Lightning.transform.forward = new Vector3(-Camera.mainCamera.transform.right.x, 0, -Camera.mainCamera.transform.right.z);
        Lightning.GetComponent<LightningEffectController>().m_Target = other.transform;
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
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }
        player.LetPlayerFallDown();
        GameObject Lightning = AssetLoadManager.GetThis().InstantiateObject("Pr_Electric_01_S", player.transform.position);
        Lightning.transform.position += new Vector3(0, 0.1f, 0);
        Lightning.transform.forward = new Vector3(-Camera.mainCamera.transform.right.x, 0, -Camera.mainCamera.transform.right.z);
        Lightning.GetComponent<LightningEffectController>().m_Target = player.transform;
        Destroy(gameObject);
    }

}
