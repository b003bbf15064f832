/*
 * Every 2 to 4 seconds, spawns a randomly chosen stickman prefab at this point and sends it right
 * or left according to IsSpawnToRight.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField] GameObject[] stickmans;

    float timeToNextSpawn;

    [SerializeField] bool IsSpawnToRight;

    void Start()
    {
    }

    void Update()
    {
        if(timeToNextSpawn > 0)
        {
            timeToNextSpawn -= Time.deltaTime;
        }
        else
        {
            // Integer Random.Range excludes the maximum, so the delay is 2, 3 or 4 whole seconds.
            timeToNextSpawn = Random.Range(2, 5);

            SpawnRandomStickman();
        }
    }

    void SpawnRandomStickman()
    {
        int randomIndex = Random.Range(0, stickmans.Length);

        StickmanMove stickman = stickmans[randomIndex].Spawn(transform.position).GetComponent<StickmanMove>();

        if(IsSpawnToRight)
        {
            stickman.GoRight();
        }
        else
        {
            stickman.GoLeft();
        }
    }
}
