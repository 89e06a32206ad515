using UnityEngine;
using UIType = UISprite.Type;

/// <summary>
/// UITiledSprite makes use of an atlas sprite that can be tiled within the specified bounds.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Inherits every sliced-sprite setting and only changes the reported type to Tiled.
	/// </summary>
	public override UIType type { get { return UIType.Tiled; } }
}
