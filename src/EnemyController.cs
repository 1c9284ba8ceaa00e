/*
 * Moves one falling enemy. Start randomizes its speed, sway and size, scaled up as the shared
 * score grows. Update drifts it down and scores a point once it passes the bottom. Kill scores
 * five and removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public ParticleSystem particles;

    float speed;
    float lateralSpeed;
    float frequency;
    float offset;

    public bool isDead;
    // Start is called before the first frame update
    void Start()
    {
            // Integer division makes the bonus step: 0 below score 2000, then 1 from 2000, so a
            // score of 4100 adds 2.
            speed =             -0.03f  * (Random.Range(0.6f, 1.4f) + MainMenuController.score / 2000);
            lateralSpeed =      0.005f  * (Random.Range(0.8f, 1.2f) + MainMenuController.score / 2000);
            frequency =         1f      * (Random.Range(0.6f, 1.4f) + MainMenuController.score / 2000);
            offset = Random.Range(0, frequency);
            transform.localScale *= Random.Range(0.8f, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(lateralSpeed * Mathf.Sin(Time.time * frequency + offset), speed, 0);

        if (transform.position.y < -5.5f)
        {
            MainMenuController.score += 1;
            Destroy(gameObject);
        }
    }

    public void Kill()
    {
        // The flag stops repeated hits from scoring twice or starting a second death.
        if (!isDead)
        {
            isDead = true;
            StartCoroutine(Death());
        }        
    }

    IEnumerator Death()
    {
        Destroy(GetComponent<SpriteRenderer>());
        Destroy(GetComponent<Collider2D>());
        Destroy(GetComponent<Rigidbody2D>());
        particles.Play();
        MainMenuController.score += 5;

        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
