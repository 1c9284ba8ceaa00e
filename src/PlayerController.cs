/*
 * Moves a 2D player with raw axis input and fires lasers on Space, with a cooldown that grows
 * while firing and relaxes when the key is released. Touching a layer-8 object plays a death
 * effect, records the high score and returns to the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public ParticleSystem particles;
    public GameObject laser;

    private bool isDead;
    private float lastShot;

    /// <summary>
    /// Minimum seconds between shots: each shot adds 0.03 (0.1 becomes 0.19 after three shots), and
    /// each frame without Space removes 0.02 while it is above 0.1.
    /// </summary>
    public float warmth = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        MainMenuController.score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDead)
        {
            return;
        }

        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");

        // Fixed step of 0.05 units per frame.
        transform.position += new Vector3(x, y) * 0.05f;

        if (Input.GetKey(KeyCode.Space))
        {
            if (Time.time - lastShot > warmth)
            {
                lastShot = Time.time;

                var lsr = Instantiate(laser);

                lsr.transform.position = transform.position + new Vector3(0f, 0.2f, 0f);

                warmth += 0.03f;
            }
            
        }
        else
        {
            if (warmth > 0.1)
            {
                warmth -= 0.02f;
            }
        }

        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The isDead check makes sure Death starts only once.
        if (collision.gameObject.layer == 8 && !isDead)
        {
            isDead = true;
            StartCoroutine(Death());
        }
    }

    IEnumerator Death()
    {
        // Removing the renderer hides the player while the particles play.
        Destroy(GetComponent<SpriteRenderer>());

        particles.Play();

        yield return new WaitForSeconds(1);

        MainMenuController.highScore = Mathf.Max(MainMenuController.score, MainMenuController.highScore);

        FindObjectOfType<MainMenuController>().ExitToMenu();

    }
}
