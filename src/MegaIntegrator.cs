/// <summary>
/// Four numeric integration schemes: Euler at zero, two Verlet variants, then MidPoint at three.
/// </summary>
public enum MegaIntegrator
{
    Euler,
    Verlet,
    VerletTimeCorrected,
    MidPoint
}
