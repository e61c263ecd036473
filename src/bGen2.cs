/// <summary>
/// Crate 2, as BoxGenerator is crate 1.
/// </summary>
public class bGen2 : CrateGenerator<bGen2> {
    protected override int Number { get { return 2; } }
}
