/*
 * Logs the font name of an attached UILabel and the atlas name of an attached UISprite.
 */
using UnityEngine;

public class OutputFontname : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if ( this.GetComponent<UILabel>() )
		{			
			Debug.Log( this.GetComponent<UILabel>().font.name );
			
		}
		if ( this.GetComponent<UISprite>() )
		{		
			Debug.Log( this.GetComponent<UISprite>().atlas.name);	
	
		}

	}
}
