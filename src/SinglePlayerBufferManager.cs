/*
 * Applies and reverses timed effects on the single-player character. AddBuffer stores a cls_Buffer
 * in the shared hash and adds a UI icon for it. It then changes the controller or rigidbody
 * according to the buffer type, and DeBuffer undoes that change. Update ages every stored buffer
 * and hands an expired one to RemoveBuffer. SetSinglePlayerComponent must run before any buffer is
 * added or removed, since both paths use m_Player.
 */
using UnityEngine;
using System.Collections;

public class SinglePlayerBufferManager : BufferManager {
    private SinglePlayerController m_Player;

    private float f_mass;


    void Update()
    {
        foreach (DictionaryEntry entry in hash_Buffer)
        {
            cls_Buffer t_buffer = (cls_Buffer)entry.Value;
            t_buffer.f_BeingTime += Time.deltaTime;
            // The return leaves the loop right after a removal, so at most one expired buffer is
            // removed per frame and others wait for later frames.
            if(t_buffer.f_BeingTime > t_buffer.f_LastTime)
            {
                RemoveBuffer((int)entry.Key);				
				return;
            }
        }
    }

    public void SetSinglePlayerComponent(SinglePlayerController player)
    {
        m_Player = player;
    }


    public override void AddBuffer(int i_Group, enum_CharaterBufferType bufferType, float lastTime, float param1 = 0, float param2 = 0, GameObject go_Effect = null)
    {
        cls_Buffer buffer = new cls_Buffer();
        buffer.i_Group = i_Group;
        buffer.type = bufferType;
        buffer.f_BeingTime = 0f;
        buffer.f_LastTime = lastTime;
        buffer.f_Param1 = param1;
        buffer.f_Param2 = param2;
        // The velocity at the moment the buffer is added is kept so the 冰冻 case in DeBuffer can
        // give it back.
        buffer.vec_BufferParam3 = rigidbody.velocity;
        buffer.go_Effect = go_Effect;
        AddBufferToHash(buffer);

        buffer.go_UIEffect = AddBufferGridToUI(bufferType, lastTime);

        switch (buffer.type)
        {
            case enum_CharaterBufferType.加速:

                // Factors multiply, so stacked effects compound, and DeBuffer divides by the same
                // Param1: a factor of 1 with Param1 1.5 becomes 1.5, then returns to 1.
                m_Player.f_AccelerationFactor = m_Player.f_AccelerationFactor * buffer.f_Param1;

                break;
            case enum_CharaterBufferType.减速:
                m_Player.f_AccelerationFactor = m_Player.f_AccelerationFactor * buffer.f_Param1;
                break;
            case enum_CharaterBufferType.金钟罩:
                // Mass is multiplied by Param1 and scale by Param2; DeBuffer divides the mass back
                // but sets the scale straight to one.
                rigidbody.mass = rigidbody.mass * buffer.f_Param1;
                transform.localScale *= (buffer.f_Param2);
                break;
            case enum_CharaterBufferType.小精灵:

                break;
            case enum_CharaterBufferType.冰冻:
                // Freezing stops the animation, takes control away from the player and zeroes the
                // velocity.
                m_Player.m_Animation.AnimationPlaySpeed(0);
                m_Player.b_PlayerControl = false;
                rigidbody.velocity = Vector3.zero;               

                // A huge mass keeps a frozen player from being pushed; the earlier mass is kept in
                // one field, saved only while the player is not already held by the large mass.
                if (rigidbody.mass < 100000)
                    f_mass = rigidbody.mass;
                rigidbody.mass = 100000;

                break;
            case enum_CharaterBufferType.眩晕:
                m_Player.b_ObjectiveControl = true;
                break;
            case enum_CharaterBufferType.炸弹:

                break;
            default:
                Debug.LogError("No this type of buffer info talsalio ");
                break;
        }        
    }


    public override void DeBuffer(cls_Buffer buffer)
    {
        switch (buffer.type)
        {
            case enum_CharaterBufferType.加速:
                m_Player.f_AccelerationFactor = m_Player.f_AccelerationFactor / buffer.f_Param1;
                // Speed effects restore the animation speed saved in f_TempAnimationPlaySpeed and
                // force the animation to play again.
                m_Player.m_Animation.AnimationPlaySpeed(m_Player.f_TempAnimationPlaySpeed);
                m_Player.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.减速:
                m_Player.f_AccelerationFactor = m_Player.f_AccelerationFactor / buffer.f_Param1;
                m_Player.m_Animation.AnimationPlaySpeed(m_Player.f_TempAnimationPlaySpeed);
                m_Player.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.金钟罩:
                rigidbody.mass = rigidbody.mass / buffer.f_Param1;
                transform.localScale = Vector3.one;
                break;
            case enum_CharaterBufferType.小精灵:

                break;
            case enum_CharaterBufferType.冰冻:
                m_Player.b_PlayerControl = true;
                rigidbody.velocity = buffer.vec_BufferParam3;
                m_Player.m_Animation.AnimationPlaySpeed(m_Player.f_TempAnimationPlaySpeed);

				// The mass comes back from the single f_mass field written when the freeze was
				// applied.
				rigidbody.mass = f_mass;

                m_Player.m_Animation.EnforcePlay();

                break;
            case enum_CharaterBufferType.眩晕:
                m_Player.b_ObjectiveControl = false;
                break;

            default:
                Debug.Log("bug please info daldania ");
                break;
        }
    }

    /// <summary>
    /// The icon's slot index is the current count of UI effects. Types without a case here, such as
    /// 炸弹, get null, so their go_UIEffect stays empty.
    /// </summary>
    public GameObject AddBufferGridToUI(enum_CharaterBufferType type,float time) 
    {
        GameObject t_go = null;
        int index = GetUIEffectCount();
        switch (type)
        {
            case enum_CharaterBufferType.金钟罩:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Admiralty_01");
                break;
            case enum_CharaterBufferType.加速:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Speed_01");
                break;
            case enum_CharaterBufferType.减速:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Loading_Icon_Break_Down_02");
                break;
            case enum_CharaterBufferType.小精灵:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Wizard_01");
                break;
            case enum_CharaterBufferType.冰冻:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Ice_01");
                break;
            case enum_CharaterBufferType.眩晕:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Banana_01");
                break;
            case enum_CharaterBufferType.小精灵_撞击:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Wizard_01");
                break;
            case enum_CharaterBufferType.小精灵_偷汉堡:
                t_go = CreateAnBufferUIEffect(index, time, "Ui_Props_Wizard_01");
                break;
        }
        return t_go;
    }
    GameObject CreateAnBufferUIEffect(int index,float time,string name)
    {
        // The grid prefab is loaded from Resources and parented under the buff grid of the
        // single-mode UI.
        GameObject t_go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_BufferGrid"));
        t_go.transform.parent = SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_BuffGrid.transform;
        // x is half the UI width when the UI height is taken as 768. A 1024x768 screen gives 768 *
        // 1024 / 768 * 0.5 = 512, so slot 0 sits at x = -482 and slot 1 at x = -409, both at y =
        // 200.
        float x = 1.0f*768 * Screen.width / Screen.height *0.5f;
        t_go.transform.localPosition = new Vector3(-x+30+73*index,200,0);
        t_go.transform.localScale = Vector3.one;
        t_go.GetComponent<UI_BufferGrid>().Init(time,name);
        return t_go;
    }
}
