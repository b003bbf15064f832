/// <summary>
/// Lists the ammunition calibers that IDamagable.Damage receives along with each hit.
/// </summary>
public enum Caliber {

	Cal_12,
	Cal_7_62x39,
	Cal_50,
	Cal_7_62x54,
	Cal_5_56x45,
	Cal_9x19,
	Cal_50BMG

}
