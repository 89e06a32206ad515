/*
 * Makes an object sway back and forth along its right or up axis and, separately, pulse its
 * uniform scale between two bounds. Time comes from realtimeSinceStartup, so the motion keeps
 * going when timeScale is 0. The base position follows the parent, so the sway stays around the
 * same spot relative to it. A parent is required, since Start and Update read transform.parent.
 */
using UnityEngine;

public class Effect_MoveAndScaleRepeating : MonoBehaviour {
	public bool b_Move = true;
	public float f_MoveSpeed = 0.5f;
	public float f_MoveRange = 1f;
	public bool b_X = true;
	/// <summary>
	/// Signed distance travelled from the base position; starting at 0 with b_Right false, the
	/// first move is negative.
	/// </summary>
	private float f_CurFlag;
	private bool b_Right;
	
	public bool b_Scale;
	public float f_ScaleMin = 1f;
	public float f_ScaleMax = 2f;
	public float f_ScaleSpeed = 1f;
	private float f_CurScale = 1f;
	private bool b_Increasing = true;
	
	private float f_LastFrameTime ;
	private float f_DeltaTime;
	
	private Vector3	vec3_OriPosition;
	private Vector3	vec3_ParentPostion;
	
	void Start () {
		vec3_OriPosition = transform.position;
		vec3_ParentPostion = transform.parent.position;
		f_LastFrameTime = Time.realtimeSinceStartup;
	}
	
	void Update () {
		// Parent moves larger than 0.01 are added to the base position.
		if ( (transform.parent.position - vec3_ParentPostion).magnitude > 0.01f){
			vec3_OriPosition += (transform.parent.position- vec3_ParentPostion);
			vec3_ParentPostion = transform.parent.position;
		}
		
		f_DeltaTime = Time.realtimeSinceStartup - f_LastFrameTime;
		f_LastFrameTime = Time.realtimeSinceStartup;
		
		// Frames longer than 0.05 s are skipped so that a stall does not cause a jump.
		if ( f_DeltaTime > 0.05){
			return;	
		}
		if (b_Move){
			if( b_Right){
				if(b_X){
					transform.position =transform.position +(transform.right*f_DeltaTime*f_MoveSpeed);
				}else{
					transform.position =transform.position +(transform.up*f_DeltaTime*f_MoveSpeed);
				}
				f_CurFlag += f_MoveSpeed*f_DeltaTime;
			}else{
				if(b_X){
					transform.position =transform.position -(transform.right*f_DeltaTime*f_MoveSpeed);
				}else{
					transform.position =transform.position -(transform.up*f_DeltaTime*f_MoveSpeed);
				}
				f_CurFlag -= f_MoveSpeed*f_DeltaTime;
			}
		
			// Example: speed 0.5 and range 1 reach -1 after 2 s, then +1 after 4 s more, where the
			// position snaps to base plus offset and the direction flips.
			if( f_CurFlag >f_MoveRange){
				if (b_X ){
					transform.position = vec3_OriPosition + transform.right*f_CurFlag;
				}else{
					transform.position = vec3_OriPosition + transform.up*f_CurFlag;
				}
				b_Right = false;
			}else if( f_CurFlag < -f_MoveRange){
				b_Right = true;	
			}
		}
		
		if( b_Scale){
			if( b_Increasing){
				f_CurScale += f_ScaleSpeed*f_DeltaTime;
				// The scale passes the bound by up to one frame's step before it turns back.
				if( f_CurScale > f_ScaleMax){
					b_Increasing = false;	
				}
			}else{
				f_CurScale -= f_ScaleSpeed*f_DeltaTime;
				if( f_CurScale < f_ScaleMin){
					b_Increasing = true;	
				}	
			}

			transform.localScale = Vector3.one *f_CurScale;

		}
	}
}
