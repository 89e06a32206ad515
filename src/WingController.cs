/*
 * A pickup that speeds up the player who collects it. It spawns a "Pr_Wing_S" effect that follows
 * the player. It also registers an acceleration buffer that lasts f_LastTime seconds (10 by
 * default) with factor f_AccelerationFactor (1.5 by default) and holds the effect. Single-player
 * pickup applies this at once. In multiplayer the touch is reported by index, and
 * AddBufferAndDestory applies the same buffer to the given player.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class WingController : cls_Prop
{
    public float f_LastTime = 10.0f;
    public float f_AccelerationFactor = 1.5f;

    public override void Single_Trigger(Collider other)
    {
        CreateAnPropDestoryEffect();
            GameObject obj = AssetLoadManager.GetThis().InstantiateObject(
                "Pr_Wing_S", Vector3.zero);
            // Setting the target lets WingBufferEffect follow the player every frame, and the
            // position and scale here place it correctly on the first frame.
            obj.GetComponent<WingBufferEffect>().target = other.transform;
            obj.transform.position = other.transform.position;
            obj.transform.localScale = other.transform.localScale;
		other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(
			i_Group, 
			enum_CharaterBufferType.加速, f_LastTime
			, f_AccelerationFactor,
			 0, obj);

			SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
            StarLevelManager.GetStarLevelManager().AddCount(
            enum_StarLevelEvents.星级事件_拾取道具总数, 1);
			// Destroy is deferred to the end of the frame, so the lines before it still run.
			Destroy(this.gameObject);
    }

    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }

	public void AddBufferAndDestory(PlayerController3 player)
	{
        CreateAnPropDestoryEffect();

        // Only the pickup by the local player shows the alert and counts for stars, and only when
        // the network UI object is found.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {
            GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Show_PropAlert(s_Annoucement);
            StarLevelManager.GetStarLevelManager().AddCount(
               enum_StarLevelEvents.星级事件_拾取道具总数, 1);
        }
        
            GameObject obj = AssetLoadManager.GetThis().InstantiateObject(
                "Pr_Wing_S", Vector3.zero);
            obj.GetComponent<WingBufferEffect>().target = player.transform;
            obj.transform.localScale = player.transform.localScale;
            obj.transform.position = player.transform.position;
        // The buffer is added for any player, local or remote, so every machine tracks the same
        // speed-up.
        player.m_BufferManager.AddBuffer(
            i_Group,
            enum_CharaterBufferType.加速, f_LastTime
            , f_AccelerationFactor,
             0, obj);
    
		Destroy(this.gameObject);
	}
}
