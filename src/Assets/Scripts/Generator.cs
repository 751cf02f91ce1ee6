/*
 * Spawns a random obstacle prefab in one of the lanes below the screen. The first spawn comes
 * after 5 seconds, then one every 1 to 6 seconds, but only while the Player can move.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    public GameObject[] Obstacles;
    public float[] lanes = new float[] { 5, 3, 0, -3, -5 };

    public float minCooldownBetweenObstacles = 1f;
    public float maxCooldownBetweenObstacles = 6f;

    float _cooldown;

    // Start is called before the first frame update
    void Start()
    {
        _cooldown = 5f;
    }

    // Update is called once per frame
    void Update()
    {
        if(_cooldown > 0f){
            _cooldown -= Time.deltaTime;
        }
        else{
            // The next delay is drawn before the check, so while the player cannot move the spawn
            // is skipped, not queued.
            _cooldown = Random.Range(minCooldownBetweenObstacles, maxCooldownBetweenObstacles);


            Player player = FindObjectOfType<Player>();
            if(player.canMove)
                SpawnRandomObstacle();
        }
    }

    void SpawnRandomObstacle(){
        int l = Random.Range(0, lanes.Length);
        // Obstacles start at y = -8 and rise until they pass y = 10.
        var o = Instantiate(Obstacles[Random.Range(0, Obstacles.Length)], new Vector3(lanes[l], -8), Quaternion.identity);
        o.transform.SetParent(this.gameObject.transform);
        o.transform.localScale = new Vector3(1, 1, 1);
    }
}
