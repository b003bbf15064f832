/// <summary>
/// Five sight levels, ordered from BaseSight (0) to MaximumSight (4).
/// </summary>
public enum Sights
{
	BaseSight, SimpleSight, AdvancedSight, ProfessionalSight, MaximumSight
}
