using UnityEngine;

/// <summary>
/// Logs a point 1% of the way from the start toward the aim each frame; both ends are fixed, so the
/// same value repeats.
/// </summary>
public class TestVectorFunction : MonoBehaviour 
{
	private Vector3 vec_BeginVec;
	private Vector3 vec_AimVec;

	// Use this for initialization
	void Start () 
	{
		vec_BeginVec = new Vector3( 0f , 0f , 0f );
		vec_AimVec = new Vector3( 10f , 10f , 10f );
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		// With ends (0,0,0) and (10,10,10) and t = 0.01 this always prints (0.1, 0.1, 0.1).
		Debug.Log( Vector3.Lerp( vec_BeginVec , vec_AimVec , 0.01f ) );
	}
}
