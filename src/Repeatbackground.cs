/*
 * Background that scrolls right from its start position while the game runs. Its speed starts at
 * 10 and rises by 0.5 per second, and it snaps back to the start once its x passes -25.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Repeatbackground : MonoBehaviour
{
    private float gameIncrease = 0.5f;
    private float initialSpeed = 10f;
    private float gameSpeed;
    private float repeatwidth = 25;
    private Vector3 startPos;
    private GameManager gameManager;



    public void Awake() {
        gameSpeed = initialSpeed;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        startPos = transform.position;
    }

    void LateUpdate()
    {
        if (!gameManager.gameOver)
        {


            Speed();

            transform.Translate(Vector3.right * gameSpeed * Time.deltaTime);

                // Checked after the move, so the reset happens in the same frame that x crosses
                // -repeatwidth.
                if (transform.position.x > -repeatwidth)
                {
                    transform.position = startPos;
                

            }
              
        }
    }


    
    public void Speed()
    {
        gameSpeed = gameSpeed + gameIncrease * Time.deltaTime;
    }
  

   
}
