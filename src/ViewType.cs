/// <summary>
/// Three view kinds, with Default as zero and therefore the default value.
/// </summary>
public enum ViewType {
    Default,
    Tip,
    Permanent
}
