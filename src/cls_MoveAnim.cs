/*
 * Moves a GameObject with iTween value tweens, either along a path of transforms or straight
 * between two local positions, and applies each tweened value in an update callback. Both start
 * methods store an optional target object and method name, which the shared completion callback
 * messages before the object may destroy itself. A later call overwrites the stored target, so
 * only the latest one is notified.
 */
using UnityEngine; 

public class cls_MoveAnim : MonoBehaviour {

	/// <summary>
	/// Path progress from 0 to 1. A path tween starts from this value, so a second call resumes
	/// rather than restarts, and at 1 it has nowhere left to go.
	/// </summary>
	public  float percentage;//百分比值 当前位置  
	
	Transform[] movePath;  
	public bool is_DelteToTarget;
	[System.Serializable]
	public  class ValueFromAndTo
	{
		public  Vector3 vec3_From;
		public Vector3 vec3_To;
	}
	public ValueFromAndTo[] valueFromAndTo;

	 private GameObject go_Function;

	private string str_FunName;
	/// <summary>
	/// 按照路径点移动
	/// </summary>
	/// <param name="path">路径点</param>
	/// <param name="f_time">时间 秒</param>
	/// <param name="easeType">移动样式</param>
	public void  PlayerMovePath(Transform[] path,float f_time = 1f
	             ,iTween.EaseType easeType = iTween.EaseType.linear
	            ,GameObject go_func = null,string funcName = "")
	{

		str_FunName = funcName;
		go_Function = go_func;

		movePath = path;
		
		// iTween calls the named update and complete methods on this GameObject by message, so
		// those names must match the methods below.
		iTween.ValueTo(gameObject, iTween.Hash(   
			"from", percentage,  
			"to", 1f,   
			"time", f_time,
			"easetype",easeType,
			"onupdate", "CallBackPathUpdate",   
			"oncomplete", "CallBackComplete"    
			));  
	}


	/// <summary>
	/// 直线运动
	/// </summary>
	public void PlayAniMoveTo(Vector3 vec3from,Vector3 vec3to,float f_time = 1f
	            ,iTween.EaseType easeType = iTween.EaseType.linear
	              ,GameObject go_func = null,string funcName = "")
	{

		str_FunName = funcName;
		go_Function = go_func;

		iTween.ValueTo(gameObject, iTween.Hash(   
			"from", vec3from,   
			"to", vec3to,   
			"time", f_time, 
			"onupdate", "CallBackMoveUpdate",   
			"oncomplete", "CallBackComplete",
			"easetype", easeType
			));  
	}
	
	void CallBackPathUpdate(float fp)  
	{
		percentage = fp;
		
		iTween.PutOnPath(gameObject, movePath, percentage); 
	}
	//直线运动
	void CallBackMoveUpdate(Vector3 ve3)
	{
		// Sets local position, so the from and to values are relative to the parent.
		transform.localPosition = ve3; 
	}

	void CallBackComplete()  
	{
               

				if(go_Function != null && !string.IsNullOrEmpty( str_FunName ))
				   go_Function.SendMessage(str_FunName);


		if( is_DelteToTarget )
		   Destroy(gameObject);
	}




	// Use this for initialization
	void Start () 
	{
	 
	}
	
	// Update is called once per frame
	void Update () {

	}
}
