/*
 * Keeps the timed effects ("buffers") attached to one networked player and applies and undoes
 * their gameplay, camera, visibility and UI changes. Buffers live in the inherited hash_Buffer,
 * keyed by group. AddBuffer builds a cls_Buffer, stores it, optionally adds a UI grid and applies
 * the effect. Update ages the entries and calls RemoveBuffer when one runs past its duration, and
 * DeBuffer holds the matching undo for each type. SetNetWorkPlayerComponent must run first,
 * because almost every path dereferences the stored player and level manager. Fairy and bomb
 * messages reuse the stored buffer entries to move and aim their effect objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relies on the base class for hash_Buffer, rigidbody, AddBufferToHash, RemoveBuffer and
/// GetUIEffectCount, and overrides AddBuffer, DeBuffer and ResetAllBufferUIPosition.
/// </summary>
public class NetworkPlayerBufferManager : BufferManager
{

    /// <summary>
    /// Assigned only in SetNetWorkPlayerComponent. AddBuffer, DeBuffer and SpecialTreatment all
    /// dereference it, so it must be set before any buffer arrives.
    /// </summary>
    private PlayerController3 m_PlayerNetWork;      //网络玩家

    /// <summary>
    /// Supplies the player-id lookup used by the fairy handlers and the parent object for buffer UI
    /// grids.
    /// </summary>
    private LevelManager m_LevelManager;            //关卡管理器

    /// <summary>
    /// A single saved rigidbody mass shared by the 冰冻 and 被困水泡 buffers. Whichever of them ends
    /// restores this value.
    /// </summary>
    private float f_mass;                           //临时质量变量

    // Update is called once per frame
    void Update()
    {
        // Ages every stored buffer by the frame time and expires at most one per frame.
        if (hash_Buffer.Count > 0)
        {
            foreach (DictionaryEntry iter in hash_Buffer)
            {
                cls_Buffer buffer = (cls_Buffer)iter.Value;
                // The buffer is a reference type held in the table, so this increment persists
                // between frames without writing back.
                buffer.f_BeingTime += Time.deltaTime;
                if (buffer.f_BeingTime > buffer.f_LastTime)
                {
                    // Returning straight after RemoveBuffer ends the enumeration, so the hashtable
                    // is never advanced after a change. Any other expired buffers wait for later
                    // frames, at one per frame.
                    RemoveBuffer((int)iter.Key);
                    return;
                }
            }
        }
    }

    //设置网络玩家组件
    public void SetNetWorkPlayerComponent(PlayerController3 player, LevelManager levelManager)
    {
        // Both references are stored with no null check. Calling this again replaces the targets
        // for later buffers only.
        m_PlayerNetWork = player;
        m_LevelManager = levelManager;
    }

    //===============================buffer changed============================
    /// <summary>
    /// 添加buffer
    /// </summary>
    /// <param name="i_Group"></param>
    /// <param name="bufferType"></param>
    /// <param name="lastTime"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    public override void AddBuffer(int i_Group, enum_CharaterBufferType bufferType, float lastTime, float param1 = 0, float param2 = 0, GameObject go_Effect = null)
    {
        //判断是否免疫负面buffer
        if (SpecialTreatment(i_Group))
        {
            // A blocked buffer is never stored, so nothing else would clean up the effect object
            // passed in. It is destroyed here instead.
            GameObject.Destroy(go_Effect);
            return;
        }

        //实例化buffer信息
        cls_Buffer bufferInstance = new cls_Buffer();
        bufferInstance.i_Group = i_Group;
        bufferInstance.type = bufferType;
        bufferInstance.f_BeingTime = 0;
        bufferInstance.f_LastTime = lastTime;
        bufferInstance.f_Param1 = param1;
        bufferInstance.f_Param2 = param2;
        // Velocity is captured at the moment the buffer is added. DeBuffer puts it back when a 冰冻
        // or 被困水泡 buffer ends, so the player resumes its earlier motion.
        bufferInstance.vec_BufferParam3 = rigidbody.velocity;
        // The UI grid that follows is created only when this player's id equals the local player's
        // animal id, so remote players' buffers get no UI grid.
        bufferInstance.go_Effect = go_Effect;

        //添加到buffer容器
        AddBufferToHash(bufferInstance);

        //在UI中增加一个buffer表现
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == m_PlayerNetWork.GetPlayerID())
            bufferInstance.go_UIEffect = AddBufferGridToUI(bufferType, lastTime);

        // Each case changes state that DeBuffer later reverses, so a change to one side must be
        // matched on the other. Empty cases store the buffer with no immediate effect.
        switch (bufferInstance.type)                                //应用buffer效果
        {
            case enum_CharaterBufferType.加速:
                // Multiplicative, so stacked buffers compose. For example, a factor of 1 with
                // param1 1.5 becomes 1.5, and DeBuffer divides by the same 1.5 to get back to 1.
                // param1 must be nonzero because of that division.
                m_PlayerNetWork.f_AccelerationFactor *= bufferInstance.f_Param1;
                break;
            case enum_CharaterBufferType.减速:
                m_PlayerNetWork.f_AccelerationFactor *= bufferInstance.f_Param1;
                break;
            case enum_CharaterBufferType.金钟罩:
                // Mass is multiplied and later divided by param1. Scale is multiplied by param2
                // but DeBuffer resets it to Vector3.one, not dividing, so any earlier scale is not
                // kept.
                rigidbody.mass *= bufferInstance.f_Param1;
                transform.localScale *= bufferInstance.f_Param2;
                break;
            case enum_CharaterBufferType.免疫:
                break;
            case enum_CharaterBufferType.小精灵:
                break;
            case enum_CharaterBufferType.冰冻:
                // Freezing stops animation, removes control and zeroes velocity. The huge mass
                // below keeps other bodies from pushing the player while frozen.
                m_PlayerNetWork.m_Animation.AnimationPlaySpeed(0);
                m_PlayerNetWork.b_PlayerControl = false;
                rigidbody.velocity = Vector3.zero;
                // Only one saved mass exists per player. If freeze and water bubble overlap, the
                // mass is saved only while the player is not already held by the large mass.
                if (rigidbody.mass < 100000.0f)
                    f_mass = rigidbody.mass;
                // Set unconditionally, so a second freeze-type buffer keeps the player held while
                // f_mass still has the mass saved by the first.
                rigidbody.mass = 100000.0f;
                break;
            case enum_CharaterBufferType.眩晕:
                // Stun only sets this flag. The controller's handling of it is outside this class.
                m_PlayerNetWork.b_ObjectiveControl = true;
                break;
            case enum_CharaterBufferType.蒙眼:
                // Blur affects the screen, so it is enabled only when the buffed player is the
                // local player, and only if the main camera carries a BlurEffect.
                if (m_PlayerNetWork.GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    BlurEffect blur = Camera.main.GetComponent<BlurEffect>();
                    if (blur != null)
                        if (!blur.enabled)
                            blur.enabled = true;
                }
                break;
            case enum_CharaterBufferType.被雷击:
                // Only sends a network message here. The fall itself happens in DeBuffer through
                // LetPlayerFallDown when the buffer ends.
                cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageLightningShruck(m_PlayerNetWork.GetPlayerID());
                break;
            case enum_CharaterBufferType.NoBuffer:
                break;
            case enum_CharaterBufferType.电网:
                break;
            case enum_CharaterBufferType.小精灵_撞击:
                break;
            case enum_CharaterBufferType.小精灵_偷汉堡:
                break;
            case enum_CharaterBufferType.小精灵_冰冻:
                break;
            case enum_CharaterBufferType.小精灵_蒙眼:
                break;
            case enum_CharaterBufferType.小精灵_加速:
                break;
            case enum_CharaterBufferType.小精灵_眩晕:
                break;
            case enum_CharaterBufferType.小精灵_水弹:
                break;
            case enum_CharaterBufferType.炸弹:
                break;
            case enum_CharaterBufferType.被困水泡:
                // Same hold as 冰冻: it shares f_mass and the 100000 mass guard, so overlapping the
                // two saves the pre-hold mass only once.
                m_PlayerNetWork.m_Animation.AnimationPlaySpeed(0);
                m_PlayerNetWork.b_PlayerControl = false;
                rigidbody.velocity = Vector3.zero;
                if (rigidbody.mass < 100000.0f)
                    f_mass = rigidbody.mass;
                rigidbody.mass = 100000.0f;
                break;
            case enum_CharaterBufferType.隐形:
                // Equip points of the player model. Each slot's first child, if present, is
                // treated as the worn item.
                GameObject[] arrayWearable = ShopUI.GetEquipPoints(m_PlayerNetWork.m_PlayerModel);
                // 显示隐形效果
                if (m_PlayerNetWork.GetPlayerID() != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    // Other clients' players are fully hidden by turning off renderers. The else
                    // branch only fades the local player so its owner can still see it.
                    for (int i = 0; i < arrayWearable.Length; ++i)
                    {
                        // GetChild(0) in the condition uses Unity's implicit object-to-bool test.
                        // childCount > 0 already guarantees the child exists.
                        if (arrayWearable[i].transform.childCount > 0 && arrayWearable[i].transform.GetChild(0)) {
                            arrayWearable[i].transform.GetChild(0).renderer.enabled = false;
                        }
                    }
                    // Body parts are found by exact child name. A renamed or missing child makes
                    // Find return null, and the renderer access then throws.
                    m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Body_01").renderer.enabled = false;//身子
					m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Head_01").renderer.enabled = false;//脑袋
					m_PlayerNetWork.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").renderer.enabled = false;//左眼
					m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").renderer.enabled = false;//右眼
                    // Each carried food entry is cast to Transform, and every child under its
                    // first child is hidden too.
                    for (int i = 0; i < m_PlayerNetWork.m_FoodsList.Count; ++i)
                    {
                        foreach (Transform iter in ((Transform)m_PlayerNetWork.m_FoodsList[i]).GetChild(0))
                        {
                            iter.renderer.enabled = false;
                        }
                    }
                    // Hides the renderer on the dish food's parent, not on the dish object itself.
                    m_PlayerNetWork.m_DishFood.transform.parent.renderer.enabled = false;
                }
                else
                {
                    // Alpha 0.1 is the target passed to ChangeShader for every part. DeBuffer
                    // later passes 1.0 to undo it.
                    float f_alphaTo = 0.1f;
                    for (int i = 0; i < arrayWearable.Length; ++i)
                    {
                        if (arrayWearable[i].transform.childCount > 0 && arrayWearable[i].transform.GetChild(0))
                        {
                            // Wearables and body parts get mode 1 and food parts mode 2. DeBuffer
                            // restores body and food with mode 0 but wearables with mode 1.
                            cls_ChangeShader.ChangeShader(arrayWearable[i].transform.GetChild(0).gameObject, 1, f_alphaTo);
                        }
                    }
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Body_01").gameObject, 1, f_alphaTo);//身子
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Head_01").gameObject, 1, f_alphaTo);//脑袋
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").gameObject, 1, f_alphaTo);//左眼
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").gameObject, 1, f_alphaTo);//右眼
                    for (int i = 0; i < m_PlayerNetWork.m_FoodsList.Count; ++i)
                    {
                        foreach (Transform iter in ((Transform)m_PlayerNetWork.m_FoodsList[i]).GetChild(0))
                        {
                            cls_ChangeShader.ChangeShader(iter.gameObject, 2, f_alphaTo);
                        }
                    }
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_DishFood.transform.parent.gameObject, 2, f_alphaTo);
                }
                break;
            default:
                // Reached only for enum values with no case, including any added later. Such a
                // buffer is still stored and still times out.
                Debug.LogError("No this type of buffer info devteam ");
                break;
        }
    }

    /// <summary>
    /// 取消buffer
    /// </summary>
    /// <param name="buffer"></param>
    public override void DeBuffer(cls_Buffer buffer)
    {
        // Undoes what AddBuffer applied, using the parameters stored on the buffer.
        // TriggerEffectImmediately also calls it with a freshly built buffer whose parameters are
        // all default.
        switch (buffer.type)
        {
            case enum_CharaterBufferType.加速:
                m_PlayerNetWork.f_AccelerationFactor /= buffer.f_Param1;
                // After the speed factor is restored, the animation speed is reset from the
                // controller's stored value and playback is forced to restart.
                m_PlayerNetWork.m_Animation.AnimationPlaySpeed(m_PlayerNetWork.f_TempAnimationPlaySpeed);
                m_PlayerNetWork.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.减速:
                m_PlayerNetWork.f_AccelerationFactor /= buffer.f_Param1;
                m_PlayerNetWork.m_Animation.AnimationPlaySpeed(m_PlayerNetWork.f_TempAnimationPlaySpeed);
                m_PlayerNetWork.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.金钟罩:
                // Divides by the same param1 that AddBuffer multiplied by, then sets scale to
                // exactly one.
                rigidbody.mass /= buffer.f_Param1;
                transform.localScale = Vector3.one;
                break;
            case enum_CharaterBufferType.免疫:
                break;
            case enum_CharaterBufferType.小精灵:
                break;
            case enum_CharaterBufferType.冰冻:
                // Restores control, the velocity captured in AddBuffer and the single saved mass.
                // If both hold buffers overlap, the first to end already releases the hold.
                m_PlayerNetWork.b_PlayerControl = true;
                rigidbody.velocity = buffer.vec_BufferParam3;
                rigidbody.mass = f_mass;
                m_PlayerNetWork.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.眩晕:
                m_PlayerNetWork.b_ObjectiveControl = false;
                break;
            case enum_CharaterBufferType.蒙眼:
                if (m_PlayerNetWork.GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    BlurEffect blur = Camera.main.GetComponent<BlurEffect>();
                    if (blur != null)
                        if (blur.enabled)
                            blur.enabled = false;
                }
                break;
            case enum_CharaterBufferType.被雷击:
                // The fall is applied when the 被雷击 buffer ends, or at once through
                // TriggerEffectImmediately.
                m_PlayerNetWork.LetPlayerFallDown();
                break;
            case enum_CharaterBufferType.NoBuffer:
                break;
            case enum_CharaterBufferType.小精灵_撞击:
                break;
            case enum_CharaterBufferType.小精灵_偷汉堡:
                break;
            case enum_CharaterBufferType.小精灵_冰冻:
                break;
            case enum_CharaterBufferType.小精灵_蒙眼:
                break;
            case enum_CharaterBufferType.小精灵_加速:
                break;
            case enum_CharaterBufferType.小精灵_眩晕:
                break;
            case enum_CharaterBufferType.小精灵_水弹:
                break;
            case enum_CharaterBufferType.被困水泡:
                m_PlayerNetWork.b_PlayerControl = true;
                rigidbody.velocity = buffer.vec_BufferParam3;
                rigidbody.mass = f_mass;
                m_PlayerNetWork.m_Animation.EnforcePlay();
                break;
            case enum_CharaterBufferType.隐形:
                // Mirrors the AddBuffer branches. This side also null-checks each equip point
                // before touching it.
                GameObject[] arrayWearable = ShopUI.GetEquipPoints(m_PlayerNetWork.m_PlayerModel);
                // 取消显示隐形效果
                if (m_PlayerNetWork.GetPlayerID() != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    for (int i = 0; i < arrayWearable.Length; ++i)
                    {
                        if (arrayWearable[i] != null && arrayWearable[i].transform.childCount > 0 && arrayWearable[i].transform.GetChild(0))
                        {
                            arrayWearable[i].transform.GetChild(0).renderer.enabled = true;
                        }
                    }
                    m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Body_01").renderer.enabled = true;//身子
					m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Head_01").renderer.enabled = true;//脑袋
					m_PlayerNetWork.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").renderer.enabled = true;//左眼
					m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").renderer.enabled = true;//右眼
                    for (int i = 0; i < m_PlayerNetWork.m_FoodsList.Count; ++i)
                    {
                        foreach (Transform iter in ((Transform)m_PlayerNetWork.m_FoodsList[i]).GetChild(0))
                        {
                            iter.renderer.enabled = true;
                        }
                    }
                    m_PlayerNetWork.m_DishFood.transform.parent.renderer.enabled = true;
                }
                else
                {
                    for (int i = 0; i < arrayWearable.Length; ++i)
                    {
                        if (arrayWearable[i] != null && arrayWearable[i].transform.childCount > 0 && arrayWearable[i].transform.GetChild(0))
                        {
                            cls_ChangeShader.ChangeShader(arrayWearable[i].transform.GetChild(0).gameObject, 1, 1.0f);
                        }
                    }
                    // Body, eyes and food are restored with mode 0 at full alpha 1.0.
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Body_01").gameObject, 0, 1.0f);//身子
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Panda_Head_01").gameObject, 0, 1.0f);//脑袋
					cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").gameObject, 0, 1.0f);//左眼
					cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").gameObject, 0, 1.0f);//右眼
                    for (int i = 0; i < m_PlayerNetWork.m_FoodsList.Count; ++i)
                    {
                        foreach (Transform iter in ((Transform)m_PlayerNetWork.m_FoodsList[i]).GetChild(0))
                        {
                            cls_ChangeShader.ChangeShader(iter.gameObject, 0, 1.0f);
                        }
                    }
                    cls_ChangeShader.ChangeShader(m_PlayerNetWork.m_DishFood.transform.parent.gameObject, 0, 1.0f);
                }
                break;
            case enum_CharaterBufferType.电网:
                break;
            default:
                // Unknown types are logged and nothing is undone.
                Debug.LogError("buffer.type : " + buffer.type);
                Debug.Log("bug please info devteam ");
                break;
        }
    }

    /// <summary>
    /// 特殊处理
    /// </summary>
    /// <returns></returns>
    public bool SpecialTreatment(int group)
    {
        // Returns true when a new buffer of this group must be rejected. That happens when an
        // active 免疫 shield lists the group, or when the same group key already holds a 被雷击 buffer.
        int iFinded = CheckBufferTypeExist(enum_CharaterBufferType.免疫);
        // Only keys above zero count as found, so a 免疫 buffer stored under key 0 or below is not
        // checked.
        if (iFinded > 0)
        {
            // The shield decision rests on the stored effect object carrying a
            // DefensiveShieldEffect, so a 免疫 buffer must be added with that effect object.
            if (((cls_Buffer)hash_Buffer[iFinded]).go_Effect.GetComponent<DefensiveShieldEffect>().ContainGroups(group))
            {
                // The immunity alert is shown only to the local player, and only when the playing
                // UI exists.
                if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == m_PlayerNetWork.GetPlayerID()
                        && LevelManager.GetThis().m_PlayingUIComponent)
                    LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert("免疫负面道具!");

                return true;
            }
        }
        if (hash_Buffer.ContainsKey(group))
        {
            // A group already held by 被雷击 rejects any new buffer of the same group until it ends.
            if (((cls_Buffer)hash_Buffer[group]).type == enum_CharaterBufferType.被雷击)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 立即触发效果buff
    /// </summary>
    /// <param name="pid"></param>
    public void TriggerEffectImmediately(int pid)
    {
        // Maps a prop id to a buffer type and ends that buffer's effect now rather than waiting
        // for its timer. Only id 150 is handled.
        enum_CharaterBufferType bufferType = enum_CharaterBufferType.NoBuffer;
        int iFindInBuffer = -777;
        cls_Buffer bufferInfo;
        switch (pid)
        {
            // Any other id logs an error and returns before any buffer is touched.
            case 150:                     //被雷击
                bufferType = enum_CharaterBufferType.被雷击;
                iFindInBuffer = CheckBufferTypeExist(bufferType);
                break;
            default:
                Debug.LogError("No This Id of Porp , Info devteam !!");
                return;
        }
        if (iFindInBuffer != -777)
        {
            bufferInfo = (cls_Buffer)hash_Buffer[iFindInBuffer];
            // Removed straight from the table rather than through RemoveBuffer, so only DeBuffer's
            // undo runs. Any UI or effect objects on the entry are left as they are.
            hash_Buffer.Remove(iFindInBuffer);
            DeBuffer(bufferInfo);
        }
        else
        {
            // With no stored buffer, a blank one of the same type still triggers the DeBuffer
            // effect. For 被雷击 that means the player falls anyway.
            bufferInfo = new cls_Buffer();
            bufferInfo.type = bufferType;
            DeBuffer(bufferInfo);
        }
    }

    /// <summary>
    /// 检查某种buff是否存在
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int CheckBufferTypeExist(enum_CharaterBufferType type)
    {
        // Returns the key of the first buffer with this type, or -777 when none exists. Hashtable
        // order is unspecified, so with duplicates any matching key may come back.
        if (hash_Buffer.Count > 0)
        {
            foreach (DictionaryEntry iter in hash_Buffer)
            {
                if (type == ((cls_Buffer)iter.Value).type)
                    return (int)iter.Key;
            }
        }
        return -777;
    }
    //============================主动道具相关=================================

    /// <summary>
    /// 小精灵实现攻击
    /// </summary>
    /// <param name="attack"></param>
    public void LetSpriteToAttack(MSG_FairyAttack attack)
    {
        // The message id is cast directly to the buffer enum, so fairy ids must equal the enum's
        // numeric values.
        int iFind = CheckBufferTypeExist((enum_CharaterBufferType)attack.id);
        if (iFind != -777)
        {
            cls_Buffer buff = (cls_Buffer)hash_Buffer[iFind];
            // Moves the fairy effect to the message's x and z, keeping its own height so clients
            // agree on its ground position.
            buff.go_Effect.transform.position = new Vector3(attack.x, buff.go_Effect.transform.position.y, attack.z);
            // Targets are looked up by player id in the level manager's table. An unknown target
            // leaves the fairy moved but not aimed.
            Hashtable htGroup = m_LevelManager.GetPlayerControl();
            if (htGroup != null && htGroup.Contains(attack.tid))
            {
                // Each fairy type has its own component. 小精灵_偷汉堡 and 小精灵_水弹 match no branch here,
                // so they are only repositioned.
                if (buff.type == enum_CharaterBufferType.小精灵_撞击)     //撞击
                {
                    buff.go_Effect.GetComponent<ElfController>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_冰冻)//冰冻
                {
                    buff.go_Effect.GetComponent<Elf_Frozen>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_眩晕)//眩晕
                {
                    buff.go_Effect.GetComponent<Elf_Dizzy>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_加速)//拉车
                {
                    buff.go_Effect.GetComponent<Elf_SpeedUp>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_蒙眼)//蒙眼
                {
                    buff.go_Effect.GetComponent<Elf_Smoke>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
                }
            }
        }
        else
        {
            Debug.LogError("角色身上的BUFF并没有小精灵");
        }
    }

    /// <summary>
    /// 小精灵发射击中效果
    /// </summary>
    /// <param name="hit"></param>
    public void SendSpriteToHit(MSG_FairyHit hit)
    {
        // Same lookup and repositioning as LetSpriteToAttack, but it applies the hit and builds a
        // message from the target's nickname.
        int iFind = CheckBufferTypeExist((enum_CharaterBufferType)hit.id);
        if (iFind != -777)
        {
            cls_Buffer buff = (cls_Buffer)hash_Buffer[iFind];
            buff.go_Effect.transform.position = new Vector3(hit.x, buff.go_Effect.transform.position.y, hit.z);
            Hashtable htGroup = m_LevelManager.GetPlayerControl();
            if (htGroup!=null && htGroup.Contains(hit.tid))
            {
                // The nickname gets a per-type suffix. For a type with no branch the alert shows
                // the bare name.
                string strPlayerName = ((PlayerController3)htGroup[hit.tid]).GetPlayerNickName();
                if (buff.type == enum_CharaterBufferType.小精灵_撞击)     //撞击
                {
                    buff.go_Effect.GetComponent<ElfController>().HitTarget(hit, ((PlayerController3)htGroup[hit.tid]));
                    strPlayerName += "被撞的好远";
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_冰冻)//冰冻
                {
                    buff.go_Effect.GetComponent<Elf_Frozen>().HitTarget(hit, ((PlayerController3)htGroup[hit.tid]));
                    strPlayerName += "被你冻结了";
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_眩晕)//眩晕
                {
                    buff.go_Effect.GetComponent<Elf_Dizzy>().HitTarget(hit, ((PlayerController3)htGroup[hit.tid]));
                    strPlayerName += "被你撞晕了";
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_加速)     //拉车
                {
                    buff.go_Effect.GetComponent<Elf_SpeedUp>().HitTarget(hit, ((PlayerController3)htGroup[hit.tid]));
                    strPlayerName += "无法控制速度了";
                }
                else if (buff.type == enum_CharaterBufferType.小精灵_蒙眼)//蒙眼
                {
                    buff.go_Effect.GetComponent<Elf_Smoke>().HitTarget(hit, ((PlayerController3)htGroup[hit.tid]));
                    strPlayerName += "被你搞瞎了";
                }

                // The victim, when it is the local player, sees the fairy's announcement. This
                // needs a cls_Elf component on the effect.
                if (hit.tid == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    buff.go_Effect.GetComponent<cls_Elf>().ShowAnnoucement2();
                }
                // The attacker, when it is the local player, gets the alert and one star-level
                // count. Both checks can hold at once.
                if (hit.fid == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    m_LevelManager.m_PlayingUIComponent.Show_PropAlert(strPlayerName);
                    StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_小精灵陷害总数, 1);
                }
            }
        }
        else
        {
            Debug.LogError("角色身上的BUFF并没有小精灵1");
        }
    }

    /// <summary>
    /// 有偷取汉堡小精灵实现攻击
    /// </summary>
    /// <param name="attack"></param>
    public void LetSnatchHumberToAttack(MSG_FairyAttack attack)
    {
        // Unlike the other fairy handlers, this ignores the message id and always looks for the
        // 小精灵_偷汉堡 buffer.
        int iFind = CheckBufferTypeExist(enum_CharaterBufferType.小精灵_偷汉堡);
        if (iFind != -777)
        {
            cls_Buffer buff = (cls_Buffer)hash_Buffer[iFind];
            buff.go_Effect.transform.position = new Vector3(attack.x, buff.go_Effect.transform.position.y, attack.z);
            Hashtable htGroup = m_LevelManager.GetPlayerControl();
            if (htGroup != null && htGroup.Contains(attack.tid))
            {
                buff.go_Effect.GetComponent<SnatchElfController>().SetSpriteToAttack(((PlayerController3)htGroup[attack.tid]).transform);
            }
        }
        else
        {
            Debug.LogError("角色身上并没有抢汉堡小精灵2");
        }
    }
    //============================================道具buff结束========================================

    /// <summary>
    /// 增加炸弹威力
    /// </summary>
    /// <param name="power"></param>
    public void AddBombForce(BombPower power)
    {
        // Builds a direction from the message's x and z with the player's current height as y,
        // then normalizes it. For example, x 3, z 4 and height 0 give (0.6, 0, 0.8).
        Vector3 dir;
        dir = new Vector3();
        dir.x = power.x;
        dir.z = power.z;
        dir.y = gameObject.transform.position.y;
        dir = dir.normalized;
        // Impulse applies the whole push in one step, scaled by power.f. The result depends on the
        // rigidbody's current mass, including any held or shielded mass.
        rigidbody.AddForce(dir * power.f, ForceMode.Impulse);
    }

    /// <summary>
    /// 添加buff在UI上显示
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    public GameObject AddBufferGridToUI(enum_CharaterBufferType type,float time)
    {
        // Picks an icon per buffer type. Types without a case, such as 被雷击, 炸弹 and NoBuffer,
        // return null and so get no UI grid.
        GameObject go = null;
        // The slot index comes from the base class's count and sets the grid's x offset.
        int count = GetUIEffectCount();
        switch (type)
        {
            case enum_CharaterBufferType.金钟罩:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Admiralty_01");
                break;
            case enum_CharaterBufferType.加速:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Speed_01");
                break;
            case enum_CharaterBufferType.减速:
                go = CreateAnBufferUIEffect(count, time, "Ui_Loading_Icon_Break_Down_02");
                break;
            case enum_CharaterBufferType.小精灵:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Wizard_01");
                break;
            case enum_CharaterBufferType.冰冻:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Ice_01");
                break;
            case enum_CharaterBufferType.眩晕:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Banana_01");
                break;
            case enum_CharaterBufferType.蒙眼:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Banana_01");
                break;
            case enum_CharaterBufferType.小精灵_撞击:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Wizard_01");
                break;
            case enum_CharaterBufferType.小精灵_偷汉堡:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Thief_01");
                break;
            case enum_CharaterBufferType.小精灵_冰冻:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Thief_01");
                break;
            case enum_CharaterBufferType.小精灵_蒙眼:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Thief_01");
                break;
            case enum_CharaterBufferType.小精灵_加速:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Speed_04");
                break;
            case enum_CharaterBufferType.小精灵_眩晕:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Speed_02");
                break;
            case enum_CharaterBufferType.小精灵_水弹:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Thief_01");
                break;
            case enum_CharaterBufferType.电网:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Speed_03");
                break;
            case enum_CharaterBufferType.被困水泡:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Speed_07");
                break;
            case enum_CharaterBufferType.免疫:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Admiralty_01");
                break;
            case enum_CharaterBufferType.隐形:
                go = CreateAnBufferUIEffect(count, time, "Ui_Props_Thief_01");
                break;
        }

        return go;
    }

    // 添加一个buff表现创建
    private GameObject CreateAnBufferUIEffect(int index, float time, string name)
    {
        // Loads the grid prefab from Resources each time. A missing prefab makes Instantiate fail.
        GameObject uiFace = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_BufferGrid"));
        // The grid is parented to the playing UI's buff grid, so the local position below is
        // relative to it.
        uiFace.transform.parent = m_LevelManager.m_PlayingUIComponent.m_BuffGrid.transform;//socket父对象位
        float screenH = 768;
        // Width is scaled to a 768 reference height. For example, a 1366x768 screen gives 1366,
        // and 1024x768 gives 1024.
        float screenW = screenH * Screen.width / Screen.height;
        // Slots run left from the scaled screen edge in 73-unit steps. With width 1024, index 0
        // sits at x -482 and index 1 at x -409.
        uiFace.transform.localPosition = new Vector3(- screenW * 0.5f + 30 + 73 * index, 200, 0);
        uiFace.transform.localScale = Vector3.one;
        uiFace.GetComponent<UI_BufferGrid>().Init(time, name);
        return uiFace;
    }

    // 重新设置所有Buff表现位置
    public override void ResetAllBufferUIPosition()
    {
        // Repacks the grids so the remaining ones close gaps. The index counts only buffers that
        // have a UI effect, in hashtable order.
        int i = 0;
        foreach (DictionaryEntry iter in hash_Buffer)
        {
            // Positions start at a fixed x of -473 in 73-unit steps, rather than at the
            // screen-width start used in CreateAnBufferUIEffect.
            if (((cls_Buffer)iter.Value).go_UIEffect != null)
            {
                ((cls_Buffer)iter.Value).go_UIEffect.transform.localPosition = new Vector3(-473 + 73 * i, 200, 0);
                i++;
            }
        }
    }
}
