/// <summary>
/// Five color values, numbered zero to four, from Blue to Yellow.
/// </summary>
public enum ItemsColor {
    Blue,
    Green,
    Purple,
    Red,
    Yellow
}
