/*
 * Shows a placed bomb's countdown on a label once per second, then blows it up. ShowTime lowers
 * f_LastTime; when it goes negative, ShowTime spawns "Pr_TimeBomb_S" for f_BufferTime seconds,
 * sets b_Exploded and destroys the bomb. OnDestroy then applies the blast. In single play the
 * camera target is pushed directly. In multiplayer only the local player is checked, and the push
 * is sent over the network.
 */
using UnityEngine;

public class TimeBombController : cls_Prop 
{
    //时间炸弹相关数据
    public UILabel LabelTime;
    public float f_Weight = 100.0f;                 //时间炸弹重量
    public float f_LastTime = 5.0f;                 //时间炸弹持续时间
    public float f_BufferTime = 2.0f;               //时间炸弹动画播放时间
    public float f_AttackRange = 7.0f;              //时间炸弹攻击范围
    private bool b_Exploded = false;

    void Start()
    {
        // The first tick comes at 0.3 s, then one every second.
        InvokeRepeating("ShowTime", 0.3f, 1);
    }

    void ShowTime()
    {
        // With f_LastTime at 5, the label reads 5, 4, 3, 2, 1, 0 on the ticks from 0.3 s to 5.3 s.
        // The tick at 6.3 s finds -1 and explodes.
        if (f_LastTime >= 0)
        {
            LabelTime.text = f_LastTime.ToString();
            f_LastTime--;
        }
        else
        {
            GameObject go_temp = AssetLoadManager.GetThis().InstantiateObject("Pr_TimeBomb_S");
            go_temp.transform.position = transform.position;
            Destroy(go_temp, f_BufferTime);
            // This is set before Destroy so that OnDestroy sees it and runs the blast.
            b_Exploded = true;
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// The blast lives here and fires only when the timer has run out, not when the bomb is
    /// destroyed for any other reason, such as scene unload.
    /// </summary>
    private void OnDestroy()
    {
        if (!b_Exploded)
            return;
        GameObject go_temp = AssetLoadManager.GetThis().InstantiateObject("Pr_Bomb_Effect");
        go_temp.transform.position = transform.position;
        go_temp.transform.localScale *= 1.5f;
        Destroy(go_temp, 1);



        // The mode is chosen by the name of the loaded scene.
        if (Application.loadedLevelName == "SinglePlay")//单机模式
        {
            Transform ctp = Camera.main.GetComponent<CameraSinglePlay>().cameraTarget;
            Vector3 vec_CubeToMe = ctp.position - this.transform.position;
            float f_Distance = vec_CubeToMe.magnitude;
            if (f_Distance < f_AttackRange)
            {
                vec_CubeToMe.y = ctp.position.y;
                vec_CubeToMe = vec_CubeToMe.normalized;
                // The impulse falls off linearly with distance. With range 7, weight 100 and
                // distance 3, the strength is (7 - 3) × 100 = 400.
                ctp.gameObject.rigidbody.AddForce(vec_CubeToMe * (f_AttackRange - f_Distance) * f_Weight, ForceMode.Impulse);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
            }
        }
        else//多机模式PvP
        {
            // Each client tests only its own player against the range.
            PlayerController3 my_player = LevelManager.GetThis().GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId);
            if (my_player)
            {
                Vector3 vec_CubeToMe = my_player.gameObject.transform.position - this.transform.position;
                float f_Distance = vec_CubeToMe.magnitude;
                if (f_Distance < f_AttackRange)
                {
                    LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
                    // Only the x and z of the offset are sent, together with the strength.
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMassageBombAttack(vec_CubeToMe.x, vec_CubeToMe.z, (f_AttackRange - f_Distance) * f_Weight);
                }
            }
        }
    }

    public void AddBufferAndDestory(PlayerController3 player)
    {
    }
}
