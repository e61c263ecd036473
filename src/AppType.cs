/// <summary>
/// Which build the app is: Free or Full. Scene gives the analytics object Free.
/// </summary>
public enum AppType {
    Free,
    Full
}
