/// <summary>
/// Three order states; Done has value zero, so it is the default.
/// </summary>
public enum OrderState {Done, Inactive, Active}
