/// <summary>
/// A rocket's attribute tables, indexed by upgrade level (0 to 9).
/// </summary>
public abstract class AbstractRocket {
    public abstract float[] TopSpeeds { get; }
    public abstract float[] ThrusterForces { get; }
    public abstract float[] BoosterForces { get; }
    public abstract float[] SideThrusterForces { get; }
    public abstract float[] ItemPullRadius { get; }
}
