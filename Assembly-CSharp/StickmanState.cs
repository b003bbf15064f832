/// <summary>
/// Two stickman states; Alive is zero and therefore the default.
/// </summary>
public enum StickmanState {
    Alive, Dead
}
