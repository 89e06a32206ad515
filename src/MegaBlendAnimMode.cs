/// <summary>
/// Two blend modes, Replace as the zero default and Additive as one.
/// </summary>
public enum MegaBlendAnimMode {
    Replace,
    Additive
}
