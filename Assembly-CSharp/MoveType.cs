/// <summary>
/// Movement kinds, with All as the first, zero-valued member.
/// </summary>
public enum MoveType 
{
	All, Masturbator, Fucker, Wheel, Dog, OnHands
}
