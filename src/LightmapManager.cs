/*
 * Installs this scene's lightmaps at start. Each far texture becomes one entry, with the near
 * texture at the same index when near textures exist, and only in that case the mode switches to
 * dual lightmaps.
 */
using UnityEngine;

public class LightmapManager : MonoBehaviour {
    public Texture2D[] tex_Lightmaps_Far_NetWorkLevel1;
    public Texture2D[] tex_Lightmaps_Near_NetWorkLevel1;
    private LightmapData[] cur_LightmapData;

    // Use this for initialization
    void Start()
    {
        cur_LightmapData = new LightmapData[tex_Lightmaps_Far_NetWorkLevel1.Length];
        for (int i = 0; i < tex_Lightmaps_Far_NetWorkLevel1.Length; i++)
        {
            cur_LightmapData[i] = new LightmapData();
            cur_LightmapData[i].lightmapFar = tex_Lightmaps_Far_NetWorkLevel1[i];
            // A non-empty near array needs at least as many textures as the far array.
            if (tex_Lightmaps_Near_NetWorkLevel1.Length > 0)
            {
                cur_LightmapData[i].lightmapNear = tex_Lightmaps_Near_NetWorkLevel1[i];
            }
        }

        if(tex_Lightmaps_Near_NetWorkLevel1.Length > 0)
        {
            LightmapSettings.lightmapsMode = LightmapsMode.Dual;
        }
        else
        {
            LightmapSettings.lightmapsMode = LightmapsMode.Single;
        }


        LightmapSettings.lightmaps = cur_LightmapData;
    }
}
