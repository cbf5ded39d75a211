/// <summary>
/// Four states numbered from one, so the default zero matches none of them.
/// </summary>
public enum GameState {
    WaitForInput = 1,
    FallingDown,
    CheckMatch,
    GameOver
}
