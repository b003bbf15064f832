/*
 * Tracks which parts of a breakable bottle are knocked off and swaps between whole, capless and
 * broken visuals. BottlePart hits call SetUpTorn or SetMidTorn. A middle hit also knocks off the
 * top, and seven seconds later Respawn resets the flags, the visuals and both parts.
 */
using UnityEngine;
using System.Collections;

public class Bottle : MonoBehaviour {

   [SerializeField]
   private BottlePart middle;
   [SerializeField]
   private BottlePart up;

   [SerializeField]
   private GameObject floor;
   [SerializeField]
   private GameObject whole;
   [SerializeField]
   private GameObject withoutUp;

   private bool isUpTorn;
   private bool isMidTorn;

   // Use this for initialization
   void Start () {
       
	}


   public void SetMidTorn()
   {
       // A hit on a middle already torn starts no second respawn.
       if (isMidTorn)
       {
           return;
       }
       // Set before damaging the top, so the resulting SetUpTorn sees the middle as torn and
       // leaves the capless visual hidden.
       isMidTorn = true;

       whole.SetActive(false);
       withoutUp.SetActive(false);

       if (isUpTorn)
       {
           floor.SetActive(true);
       }
       else
       {
          
           floor.SetActive(true);
           up.Damage(Vector2.zero, Caliber.Cal_12, 10);
       }

       StartCoroutine(RespawnAfterDelay());
   }

   public void SetUpTorn()
   {
       isUpTorn = true;

       whole.SetActive(false);

       if (!isMidTorn)
       {
           withoutUp.SetActive(true);
           

       }
   }


    IEnumerator RespawnAfterDelay()
   {
       yield return new WaitForSeconds(7f);
       Respawn();
   }

    private void Respawn()
    {
        isUpTorn = false;
        isMidTorn = false;

        whole.SetActive(true);
        withoutUp.SetActive(false);
        floor.SetActive(false);

        middle.Return();
        up.Return();

    }
}
