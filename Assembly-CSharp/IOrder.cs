/// <summary>
/// Order contract exposing a description, current and needed counts, a received flag and an integer
/// reward.
/// </summary>
public interface IOrder {

	string GetDescription ();

	int GetCurrentNum ();

	int GetNeededNum ();

	bool isReceived ();

	int GetReward ();
}
