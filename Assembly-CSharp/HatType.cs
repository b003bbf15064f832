/// <summary>
/// Enumerates hat kinds, ending with None, whose underlying value is seven.
/// </summary>
public enum HatType {
	Hat, Cyllinder, Elph, Santa, Cop, Army, Swat, None
}
