/// <summary>
/// Crate 3, as BoxGenerator is crate 1.
/// </summary>
public class bGen3 : CrateGenerator<bGen3> {
    protected override int Number { get { return 3; } }
}
