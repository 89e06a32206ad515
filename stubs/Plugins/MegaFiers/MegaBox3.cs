// Replacement for Mega-Fiers' MegaBox3: a plain bounding-box type (the game only names it in
// MegaModContext).
public class MegaBox3
{
}
