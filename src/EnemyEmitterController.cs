using System.Collections.Generic;
using UnityEngine;

public class EnemyEmitterController : MonoBehaviour
{
    public List<GameObject> enemies;
    public float nextEnemyDelay;
    public float delayBetweenEnemies = 0.4f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (nextEnemyDelay <= 0)
        {
            // Integer Random.Range excludes the upper bound: x is -10..9.
            var x = Random.Range(-10, 10);
            // Picks index 0..3, so enemies needs at least four entries.
            var i = Random.Range(0, 4);
            Instantiate(enemies[i], new Vector3(x, 6, 0), Quaternion.identity, transform);
            nextEnemyDelay = delayBetweenEnemies;
            // Each spawn shortens the gap by 1.5%: 0.4, then 0.394, then 0.388.
            delayBetweenEnemies *= 0.985f;
        }

        nextEnemyDelay -= Time.deltaTime;
    }
}
