/// <summary>
/// Crate 4, as BoxGenerator is crate 1.
/// </summary>
public class bGen4 : CrateGenerator<bGen4> {
    protected override int Number { get { return 4; } }
}
