/*
 * Keeps active buffs in hash_Buffer keyed by group, so a group holds at most one buff at a time.
 * Adding to an occupied group goes through RemoveBuffer. RemoveBuffer destroys the buff's world
 * and UI effects, calls the DeBuffer hook and then the UI layout hook. AddBuffer, DeBuffer and
 * ResetAllBufferUIPosition are empty virtual methods for a derived class to fill.
 */
using UnityEngine;
using System.Collections;

public class BufferManager : MonoBehaviour {
    public Hashtable hash_Buffer = new Hashtable();

    public void RemoveBuffer(int key)
    {
        if (hash_Buffer.ContainsKey(key))
        {
            // Each effect is destroyed only if set, so a buff may carry either, both or none.
            if (((cls_Buffer)hash_Buffer[key]).go_Effect != null)
            {
                Destroy(((cls_Buffer)hash_Buffer[key]).go_Effect);
            }

            if (((cls_Buffer)hash_Buffer[key]).go_UIEffect != null)
            {
                Destroy(((cls_Buffer)hash_Buffer[key]).go_UIEffect);
            }
            DeBuffer(((cls_Buffer)hash_Buffer[key]));
            hash_Buffer.Remove(((cls_Buffer)hash_Buffer[key]).i_Group);
            ResetAllBufferUIPosition();
        }
    }

    public void RemoveAllBuffer()
    {
        if (hash_Buffer.Count > 0)
        {
            // Keys are copied first because RemoveBuffer changes the Hashtable, and changing it
            // while a foreach walks it throws.
            int[] arr_Id = new int[hash_Buffer.Count];
            int tempId = 0;

            foreach (DictionaryEntry entry in hash_Buffer)
            {
                arr_Id[tempId] = (int)entry.Key;
                tempId++;
            }

            for (int i = 0; i < arr_Id.Length; i++)
            {
                this.RemoveBuffer(arr_Id[i]);
            }
        }

    }
	
	public void AddBufferToHash (cls_Buffer buffer){
		if (hash_Buffer.ContainsKey(buffer.i_Group))
        {
            RemoveBuffer(buffer.i_Group);
        }
        hash_Buffer.Add(buffer.i_Group, buffer);
	}
	
	
	
	
	public virtual void AddBuffer(int i_Group, enum_CharaterBufferType bufferType, float lastTime, float param1 = 0, float param2 = 0, GameObject go_Effect = null)
        {
        }

	// 两个持续特效：第二个挂在第一个下面，随buffer一起移除
	public void AddBuffer(int i_Group, enum_CharaterBufferType bufferType, float lastTime, float param1, float param2, GameObject go_Effect, GameObject go_Effect2)
	{
		// If either effect is null nothing is re-parented and the call just forwards.
		if (go_Effect != null && go_Effect2 != null)
		{
			go_Effect2.transform.parent = go_Effect.transform;
		}
		AddBuffer(i_Group, bufferType, lastTime, param1, param2, go_Effect);
	}
	
	public virtual void DeBuffer(cls_Buffer buffer)
        {
        }
	
    public virtual void ResetAllBufferUIPosition()
    {
        
    }

    /// <summary>
    /// Counts the buffs that show a UI effect; buffs without one are not counted.
    /// </summary>
    public int GetUIEffectCount()
    {
        int temp = 0;
        foreach (DictionaryEntry entry in hash_Buffer)
        {
            if (((cls_Buffer)entry.Value).go_UIEffect != null)
            {
                temp++;
            }
        }
        return temp;
    }

 
	
}
