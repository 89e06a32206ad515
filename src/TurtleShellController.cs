/*
 * A pickup that slows the player who collects it. It spawns a "Pr_TurtleShell_S" effect that
 * follows that player. It also registers a slow-down buffer that lasts f_LastTime seconds, uses
 * factor f_AccelerationFactor and holds the effect object. Single-player pickup does this at once.
 * In multiplayer the touch is reported by index, and AddBufferAndDestory applies the same buffer
 * to the given player.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TurtleShellController : cls_Prop
{
    public float f_LastTime = 10.0f;
    public float f_AccelerationFactor = 0.3f;

    public override void Single_Trigger(Collider other)
    {
        CreateAnPropDestoryEffect();
        GameObject obj = AssetLoadManager.GetThis().InstantiateObject(
                "Pr_TurtleShell_S", Vector3.zero);
        // The effect copies the player's position and scale now, and BufferEffect's target keeps
        // it following afterwards.
        obj.GetComponent<BufferEffect>().target = other.transform;
        obj.transform.position = other.transform.position;
        obj.transform.localScale = other.transform.localScale;
        other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(
            i_Group,
            enum_CharaterBufferType.减速, f_LastTime
            , f_AccelerationFactor,
            0, obj);

        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        // Unity's Destroy takes effect at the end of the frame, so the star count after it still
        // runs.
        Destroy(this.gameObject);
        StarLevelManager.GetStarLevelManager().AddCount(
            enum_StarLevelEvents.星级事件_拾取道具总数, 1);
    }

    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }

	public void AddBufferAndDestory(PlayerController3 player)
	{
        CreateAnPropDestoryEffect();

        // The alert and star count apply only to the local player's pickup, and only when the
        // network UI object is found. The buffer is added for any player.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {
            GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Show_PropAlert(s_Annoucement);
            StarLevelManager.GetStarLevelManager().AddCount(
                enum_StarLevelEvents.星级事件_拾取道具总数, 1);
        }
        GameObject obj = AssetLoadManager.GetThis().InstantiateObject(
                "Pr_TurtleShell_S", Vector3.zero);
        obj.GetComponent<BufferEffect>().target = player.transform;
        obj.transform.position = player.transform.position;
        obj.transform.localScale = player.transform.localScale;
        player.m_BufferManager.AddBuffer(
            i_Group,
            enum_CharaterBufferType.减速, f_LastTime
            , f_AccelerationFactor,
            0,obj);
                
		// The prop is destroyed after the buffer is registered, on every machine that calls this.
		Destroy(this.gameObject);
	}
}
