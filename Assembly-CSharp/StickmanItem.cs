/// <summary>
/// Seventeen stickman item kinds, from Phone (0) to Axe (16).
/// </summary>
public enum StickmanItem {

	Phone, Hat, Cap, Guitar, Cigarette, Beer, Swat, Helmet, Rifle, Pistol, Wig, Army, Police, Bag, Suitcase, Hammer, Axe
}
