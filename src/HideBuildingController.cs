/*
 * Swaps a building's material for one loaded from resources, carrying the current texture over,
 * until a countdown ends. The swap happens only when no countdown is running. When the count
 * reaches zero, Update restores the original material and texture and removes this component.
 */
using UnityEngine;
public class HideBuildingController : MonoBehaviour {
	
	public float countTime;
	
	public Material origMaterial;
	public Material tmpMaterial;
	
	public Texture tex;

	void Awake()
	{
		origMaterial =transform.renderer.material;
		tex=transform.renderer.material.mainTexture;
		tmpMaterial=(Material)Resources.Load("MaterialhideBulding");
	}
	
	public void SetCountTime(float f)
	{
		if(transform.renderer!=null && this.countTime<=0f && tex!=null)
		{
			this.renderer.material.shader=Shader.Find("ICar/VertexColor");
		 	tex=transform.renderer.material.mainTexture;
		 	tmpMaterial.mainTexture=tex;
		 	transform.renderer.material=tmpMaterial;
		}
		
		this.countTime=f;
	}
	
	// Update is called once per frame
	void Update () {
		// Until SetCountTime gives a positive value, countTime is zero, so the first Update
		// restores the material and removes the component.
		if(countTime>0f)
		{
			countTime-=Time.deltaTime;		
		}
		else
		{
			if(transform.renderer!=null){
				origMaterial.shader=Shader.Find("ICar/VertexAlphaColorEX");
				transform.renderer.material= origMaterial;
				transform.renderer.material.mainTexture=tex;			
				Destroy(this);
			}	
		}
	}
}
