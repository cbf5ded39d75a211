/// <summary>
/// Four item kinds; None is zero and therefore the default value.
/// </summary>
public enum ItemsTypes {
    None,
    Row_Stripped,
    Col_Stripped,
    Super_Tiles
}
