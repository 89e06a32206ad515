/*
 * A single-player treasure pickup. The first touch plays the animation, turns on the particles,
 * reports the treasure's tier to GameLogic_MisteryTreasure2 and removes the object 1.5 seconds
 * later. b_Trick ignores further touches during that delay, and the multiplayer hooks do nothing.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class Treasure : cls_Prop
{
    public enum TreasureType
    {
        Normal = 0,
        Good = 1,
        Legend = 2
    }

    public TreasureType m_Type = TreasureType.Normal;
    public Animation cur_Animation;
    public GameObject go_Particle;
    private bool b_Trick = false;

    public override void Single_Trigger(Collider other)
    {
        if(! b_Trick)
        {
            b_Trick = true;
            CreateAnPropDestoryEffect();
            cur_Animation.animation.Play();
            go_Particle.SetActive(true);

            // Each tier passes its enum value, 0 to 2, to AddTreasureNum. The cast requires the
            // current game logic to be GameLogic_MisteryTreasure2.
            switch (m_Type)
            {
                case TreasureType.Normal:
                    ((GameLogic_MisteryTreasure2)(SingleModeManager.GetThis().GetGameLoginc())).AddTreasureNum(0);
                    break;
                case TreasureType.Good:
                    ((GameLogic_MisteryTreasure2)(SingleModeManager.GetThis().GetGameLoginc())).AddTreasureNum(1);
                    break;
                case TreasureType.Legend:
                    ((GameLogic_MisteryTreasure2)(SingleModeManager.GetThis().GetGameLoginc())).AddTreasureNum(2);
                    break;
            }

            Destroy(gameObject, 1.5f);
        }
    }

    public override void Mutiplay_Trigger(Collider other)
    {

    }

    public void AddBufferAndDestory(PlayerController3 player)
    {

    }


}
