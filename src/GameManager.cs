/*
 * Holds the game state that the player, enemies and backgrounds find by the object name
 * "GameManager". After a three-second delay it spawns a random enemy prefab every three seconds,
 * tracks score and lives, and hides one life icon per lost life. On game over it shows the text
 * and freezes time.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] enemyPrefab;
    [SerializeField]
    private GameObject[] life;
    public bool gameOver = false;
    public int lives;
    public float score;
    public GameObject GameOverText;
    public TextMeshProUGUI scoreText;
    void Start()
    {
        score = 0;
        // Time.timeScale is global and survives scene loads, so a restart after GameOver must set
        // it back to 1.
        Time.timeScale = 1f;

        LivesCount(3);

        InvokeRepeating("Spawning", 3, 3);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void Spawning()
    {
        if (!gameOver)
        {
            int randomInt = Random.Range(0, enemyPrefab.Length);

            Instantiate(enemyPrefab[randomInt], SpawnPos(), enemyPrefab[randomInt].transform.rotation);
        }
    }

    public void UpdateScore(int scoreToAdd)
    {
        if (!gameOver) { 
        score += scoreToAdd;
        scoreText.text = "Score: " + score.ToString();
	    }
    }

    public void LivesCount(int livesChange)
    {
        // Starting from 3, each -1 hides one icon: 2 hides life[0], 1 hides life[1], and 0 ends
        // the game and hides life[2].
        lives += livesChange;
        if (lives <= 0)
        {
            GameOver();
            Destroy(life[2].gameObject);
        }
        else if (lives < 1)
        {
            Destroy(life[2].gameObject);
        }
        else if (lives < 2)
        {
            Destroy(life[1].gameObject);
        }
        else if (lives < 3)
        {
            Destroy(life[0].gameObject);
        }
    }

    public void GameOver()
    {
        GameOverText.gameObject.SetActive(true);
        gameOver = true;
        Time.timeScale = 0;
    }

    public void RestartOption()
    {
        SceneManager.LoadScene("Fly Away");
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("Game Menu");
    }


    private Vector3 SpawnPos()
    {
        float spawnPosX = -100;
        // Integer arguments select the int overload, so y is a whole number from -25 to 24.
        float randomPosY = Random.Range(-25, 25);

        return new Vector3(spawnPosX, randomPosY, -10);
    }
}
