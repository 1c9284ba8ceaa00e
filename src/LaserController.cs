/*
 * Moves a laser shot upward each frame, destroys it above y 10, and kills whatever it hits on
 * layer 8 through EnemyController.Kill.
 */
using UnityEngine;

public class LaserController : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(0, 0.1f, 0);

        if (transform.position.y > 10)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
            if (collision.gameObject.layer == 8)
                collision.gameObject.GetComponent<EnemyController>().Kill();
    }
}
