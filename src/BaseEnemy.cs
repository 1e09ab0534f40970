/*
 * Enemy that drifts right at a speed rising by gameIncrease per second while the game runs. Past x
 * 75 it gives the shared GameManager 5 points and destroys itself.
 */
using UnityEngine;

public class BaseEnemy : MonoBehaviour
{
    private GameManager gameManager;
    [SerializeField]
    private float speed;

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void FixedUpdate()
    {
        if (gameManager.gameOver == false)
        {
            Speed();
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        if (transform.position.x > 75)
        {
            gameManager.UpdateScore(5);
            Destroy(gameObject);
        }
    }
    public float gameIncrease = 0.1f;

    public void Speed()
    {
        // Scaled by deltaTime, so the growth is per second, not per step.
        speed = speed + gameIncrease * Time.deltaTime;
    }
}
