/*
 * Scrolls the material's texture by setting its offset to elapsed time times speed each frame,
 * rather than adding to the offset.
 */
using UnityEngine;
 
public class cls_UVMove : MonoBehaviour {
    public bool isMoveY;
    public float scrollSpeedx = 0.5f;
    public bool isMoveX = true;
    public float scrollSpeedy = 0.5f;
 
    void Update() 
    {
        float offsetX = isMoveX ? Time.time * scrollSpeedx : 0;
        float offsetY = isMoveY ? Time.time * scrollSpeedy : 0;
        renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }  
}
