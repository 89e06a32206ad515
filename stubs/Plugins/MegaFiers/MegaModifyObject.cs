// Replacement for Mega-Fiers' MegaModifyObject: the modifier runner the game switches on (enabled).
public class MegaModifyObject : MegaModifiers
{
}
