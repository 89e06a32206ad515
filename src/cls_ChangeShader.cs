/*
 * Static helpers that replace or tint the material on a GameObject's renderer. Both set the color
 * to mid grey (0.5 on each channel), with only the alpha supplied by the caller.
 */
using UnityEngine;

public class cls_ChangeShader : MonoBehaviour
{
    #region 所有操作接口
    static public void ChangeShader(GameObject go, int shaderID, float alpha = 1f)
    { 
        // Any shaderID other than 0 to 3 matches no case and keeps this default, so shaderID 7
        // behaves like 0.
        string shaderName = "ICar/VertexColor";
        switch(shaderID)
        {
            case 0:
                shaderName = "ICar/VertexColor";
                break;
            case 1:
                shaderName = "ICar/VertexAlphaColorEX";
                break;
            case 2:
                shaderName = "ICar/VertexAlphaColorEX2";
                break;
            case 3:
                shaderName = "ICar/VertexAlphaColor";
                break;
        }
        Material material = go.renderer.material;

        Texture tt = material.mainTexture;

        // Only the main texture is copied to the new material; every other property of the old
        // material is dropped when mm replaces it.
        Material mm = new Material(Shader.Find(shaderName));
        mm.mainTexture = tt;
        mm.color = new Color(0.5f, 0.5f, 0.5f, alpha);
        go.renderer.material = mm;
    }    

    static public void ChangeMaterialsAlpha(GameObject go, float alpha)
    {
        Material material = go.renderer.material;
        material.color = new Color(0.5f,0.5f,0.5f, alpha);
        
    }

#endregion
}
