/*
 * Logs where each bone of a skinned mesh sits in its hierarchy. Start reads the
 * SkinnedMeshRenderer on GetFromHeadGO.
 */
using UnityEngine;

public class AttachMesh : MonoBehaviour {
    public GameObject GetFromHeadGO;
    public GameObject headGO;
    private SkinnedMeshRenderer headMeshRenderer;
    public Material material;
    public Transform[] transforms;
	// Use this for initialization
	void Start () {
        
        SkinnedMeshRenderer gethead = GetFromHeadGO.GetComponent<SkinnedMeshRenderer>();
	    for (int i = 0; i < gethead.bones.Length; i++)
	    {
            // Each bone's result from ShopUI.GetAllParentName is logged at error level, one entry
            // per bone.
            Debug.LogError(ShopUI.GetAllParentName(gethead.bones[i]));
	    }
	}
	
	// Update is called once per frame
	void Update () {
	}

}
