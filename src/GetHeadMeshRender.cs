using UnityEngine;

public class GetHeadMeshRender : MonoBehaviour {

	/// <summary>
	/// Returned as is; null if not assigned in the inspector.
	/// </summary>
	public SkinnedMeshRenderer skr;

	public SkinnedMeshRenderer GetSkinMeshRender()
	{
		return skr;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
