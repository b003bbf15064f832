/*
 * Achievement contract exposing a description, current and needed counts, a received flag, a bonus
 * and an icon.
 */
using UnityEngine;

public interface IAchievement {

	string GetDescriptionOfAchievement ();

	int GetCurrentNum ();

	int GetNeededNum ();

	bool isReceived ();

	float GetBonus();

	Sprite GetIcon ();
}
