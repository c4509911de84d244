/// <summary>
/// An enum with one member, Default, whose underlying value is zero, so any new AppMode field
/// starts as Default.
/// </summary>
public enum AppMode
{
    Default
}
