/// <summary>
/// The default rocket. Level 0 matches Player's inspector values; the item puller is off at level 0.
/// </summary>
public class SpaceShuttle : AbstractRocket {
    /// <summary>
    /// Entry i of each table is upgrade level i. With ten entries, a level outside 0 to 9 indexes
    /// past the array.
    /// </summary>
    private static readonly float[] topSpeeds = { 100, 110, 120, 130, 140, 150, 160, 170, 180, 190 };
    /// <summary>
    /// At level 9 the thrust reaches 11000, about 1.7 times the level-0 value of 6500.
    /// </summary>
    private static readonly float[] thrusterForces = { 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000, 10500, 11000 };
    private static readonly float[] boosterForces = { 2000, 2250, 2500, 2750, 3000, 3250, 3500, 3750, 4000, 4250 };
    private static readonly float[] sideThrusterForces = { 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900 };
    private static readonly float[] itemPullRadius = { 0, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

    /// <summary>
    /// Each getter returns the shared static array, so every SpaceShuttle reads the same tables.
    /// </summary>
    public override float[] TopSpeeds { get { return topSpeeds; } }
    public override float[] ThrusterForces { get { return thrusterForces; } }
    public override float[] BoosterForces { get { return boosterForces; } }
    public override float[] SideThrusterForces { get { return sideThrusterForces; } }
    public override float[] ItemPullRadius { get { return itemPullRadius; } }
}
