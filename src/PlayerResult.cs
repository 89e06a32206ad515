/*
 * Sets up the child model for a results display when the object starts: removes a carried box
 * object, makes the head renderer visible, clears the model's local rotation and plays an
 * animation picked by i_Rank.
 */
using UnityEngine;

public class PlayerResult : MonoBehaviour {
    public int i_Rank;
    public AnimationClip Ani_Win;
    public AnimationClip Ani_Idle;

    private Animation m_Animation;

	[HideInInspector]
	void Start () {
        m_Animation = transform.Find("PlayerModel").animation;
        Destroy(transform.Find("PlayerModel/Bip01/Bip01 Prop1/objBox01").gameObject);
        GameObject t_Eyes = transform.Find("PlayerModel/Ca_Panda_Head_01").gameObject;
        if (!t_Eyes.renderer.enabled)
        {
            t_Eyes.renderer.enabled = true;
        }
        transform.Find("PlayerModel").localRotation = Quaternion.identity;
        // Rank 1 plays win, rank 2 plays smallaction, and any other rank plays lose.
        if (i_Rank == 1)
        {
            m_Animation.Play("win");
        }
        else if (i_Rank == 2)
        {
            m_Animation.Play("smallaction");
        }
        else
        {
            m_Animation.Play("lose");
        }
        
    }
}
