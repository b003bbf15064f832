/*
 * Repeats IOrder's members and adds an icon, a title, a reward icon and text, a repeatable flag,
 * activation calls and a SuperOrderState.
 */
using UnityEngine;

public interface ISuperOrder {

	Sprite GetIcon ();

	string GetTitle ();
	string GetDescription ();

	int GetCurrentNum ();

	int GetNeededNum ();

	bool isReceived ();

	int GetReward ();

	Sprite GetRewardIcon ();

	string GetRewardDescription ();

	bool IsRepeatable ();

	void SetActive ();

	void SetInactive ();

	SuperOrderState GetState ();
}
