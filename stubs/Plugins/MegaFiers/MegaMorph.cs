// Replacement for Mega-Fiers' MegaMorph, written from the game's callers: a morph with an animation
// loop of looptime seconds; SetAnim(t) moves the animation to time t (kept in animtime).
public class MegaMorph : MegaMorphBase
{
	public float looptime = 1f;
	public float animtime;

	public void SetAnim(float t)
	{
		animtime = t;
	}
}
