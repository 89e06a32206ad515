/*
 * Registers a set of inspector-assigned clips on an Animation component under short names, then
 * switches between them by name. Init must run before any other method: it sets the target object
 * and Animation component and starts looping "walk", which also fills the cached state used by
 * AnimationPlaySpeed. Later calls to play cross-fade only when the requested name differs from the
 * current one.
 */
using UnityEngine;
public class cls_Animation : MonoBehaviour
{
	private GameObject	m_AniGameObject;

	public	string					cur_ClipName;
	public Animation 				m_Animation;
	public AnimationState			m_AnimationState;

	public AnimationClip			ani_PlayerWalk;
	public AnimationClip			ani_PlayerLeft;
	public AnimationClip			ani_PlayerRight;
	public AnimationClip			ani_PlayerForward;
	public AnimationClip			ani_PlayerBack;
	public AnimationClip			ani_PlayerJump;
	public AnimationClip			ani_PlayerWin;
	public AnimationClip			ani_PlayerLose;
	public AnimationClip			ani_PlayerThrow;


	public AnimationClip			ani_PlayerLook;
	public AnimationClip			ani_PlayerSmallAction;
	public AnimationClip			ani_PlayerExcitement;


	/// <summary>
	/// Uses the child found by this exact name; if no such child exists, the find yields null and
	/// this call fails.
	/// </summary>
	public void Init()
	{
		Init(transform.Find("An_Panda_Empty_01").gameObject);
	}

	public void Init(GameObject animGO)
	{
		m_AniGameObject = animGO;
		m_Animation = m_AniGameObject.GetComponent<Animation>();
		// Gathers the names of missing required clips so they are reported in one log line.
		string isAnimismssing = string.Empty;
		if(ani_PlayerWalk)	m_Animation.AddClip(ani_PlayerWalk, "walk");	else	isAnimismssing += "No ani_PlayerWalk ";
		if(ani_PlayerLeft)	m_Animation.AddClip(ani_PlayerLeft, "left");	else	isAnimismssing += "No ani_PlayerLeft ";
		if(ani_PlayerRight)	m_Animation.AddClip(ani_PlayerRight, "right");	else	isAnimismssing += "No ani_PlayerRight ";
		if(ani_PlayerForward)	m_Animation.AddClip(ani_PlayerForward, "forward");	else	isAnimismssing += "No ani_PlayerForward ";
		if(ani_PlayerBack)		m_Animation.AddClip(ani_PlayerBack, "back");	else	isAnimismssing += "No ani_PlayerBack ";
		if(ani_PlayerJump)		m_Animation.AddClip(ani_PlayerJump, "jump");	else	isAnimismssing += "No ani_PlayerJump ";
		if(ani_PlayerWin)		m_Animation.AddClip(ani_PlayerWin, "win");		else	isAnimismssing += "No ani_PlayerWin ";
		if(ani_PlayerLose)		m_Animation.AddClip(ani_PlayerLose, "lose");	else	isAnimismssing += "No ani_PlayerLose ";
		
		if(ani_PlayerThrow)		m_Animation.AddClip(ani_PlayerThrow, "throw");	else	isAnimismssing += "No ani_PlayerThrow ";
		// These three clips are optional; a missing one is neither added nor reported.
		if(ani_PlayerLook)		m_Animation.AddClip(ani_PlayerLook, "look");
		if(ani_PlayerSmallAction)m_Animation.AddClip(ani_PlayerSmallAction, "smallaction");
		if(ani_PlayerExcitement)m_Animation.AddClip(ani_PlayerExcitement, "excitement");

		if(isAnimismssing != string.Empty)	Debug.Log("Animation Missing : " + isAnimismssing);
		// Starts looping "walk", which also sets cur_ClipName and the cached state.
		play("walk",WrapMode.Loop);
	}
	
	public void play(string s_ClipName,WrapMode wrapMode = WrapMode.Once)
	{
		// Asking for the clip already current does nothing, so repeated calls don't restart the
		// cross-fade and a new wrapMode is ignored.
		if (cur_ClipName != s_ClipName)
		{
			cur_ClipName = s_ClipName;
			m_AniGameObject.animation.CrossFade(s_ClipName);
			// The wrap mode is set on the Animation component itself, not only on this clip's
			// state.
			m_Animation.wrapMode = wrapMode;
			// Cached so AnimationPlaySpeed can change the speed of the clip last chosen here.
			m_AnimationState = m_Animation[cur_ClipName];
		}
	}
	/// <summary>
	/// Restarts the current clip at once without a cross-fade, bypassing the same-name check in
	/// play.
	/// </summary>
	public void EnforcePlay()
	{
		m_Animation.Play(cur_ClipName);
	}
	
	/// <summary>
	/// Changes only the state cached by the last play call; a later switch to another clip starts
	/// from that clip's own speed.
	/// </summary>
	public void AnimationPlaySpeed(float f_PlaySpeed)
	{
		m_AnimationState.speed = f_PlaySpeed;
	}

}
