/*
 * Contract with a single method, RecycleObject, which takes and returns nothing.
 */
using UnityEngine;

public interface IRecyclable {
	void RecycleObject ();
}
