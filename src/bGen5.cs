/// <summary>
/// Crate 5, as BoxGenerator is crate 1.
/// </summary>
public class bGen5 : CrateGenerator<bGen5> {
    protected override int Number { get { return 5; } }
}
