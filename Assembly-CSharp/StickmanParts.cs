/// <summary>
/// Three stickman part kinds, with a single Limb value covering all limbs.
/// </summary>
public enum StickmanParts {
	
	Head, Body, Limb
}
