/*
 * Player object that follows the mouse while the game runs, with x held between 10 and 50 and z at
 * -10. It loses a life on each collision with an object tagged Enemy or Border.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private GameManager gameManager;
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {


        
        if (!gameManager.gameOver)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Fixes the depth, since the converted point keeps the camera's own z.
            mousePos.z = -10f;
            transform.position = mousePos;

            Border();

        }

        

    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Border"))
        {
            gameManager.LivesCount(-1);
        }
       
    }
    
    
    

    private void Border()
    {
        // For example, a mouse at x 60 is clamped to 50, and one at x 5 is moved to 10.
        if (transform.position.x > 50)
        {
            transform.position = new Vector3(50, transform.position.y, transform.position.z);
        }
        if (transform.position.x < 10)
        {
            transform.position = new Vector3(10, transform.position.y, transform.position.z);
        }
    }
}
