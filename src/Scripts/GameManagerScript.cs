/*
 * Spawns nails on a repeating schedule and runs a 20-second countdown shown as text. At each zero,
 * both backgrounds take one random color, the nails' gravity scale rises by 0.2 and the countdown
 * restarts. When lives, lowered elsewhere, reach zero, gravity scale returns to 1 and scene 1
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
    public float spawnXmin;
    public float spawnXmax;
    public float spawnY;
    public GameObject nails;
    public float spawnRate;

    private float startTime = 20; //starting time 
    private float currentTimer; //Current time
    public int lives = 3;
    public GameObject TextObject;
    public GameObject Background2;

    public GameObject Background;

    private Color pickedColor;

    public Transform[] spawnPoints;

    void Start()
    {
        // spawnRate is read once here, so later changes to it do not alter the spawn schedule.
        InvokeRepeating("SpawnNails", 0.1f, spawnRate);
        currentTimer = startTime;
    }

    // Update is called once per frame
    void Update() {
        TextObject.GetComponent<Text>().text = currentTimer.ToString();
        currentTimer -= Time.deltaTime;
        if (currentTimer <= 0) {
            Color color = Random.ColorHSV();
            Background2.GetComponent<SpriteRenderer>().color = color;
            Background.GetComponent<SpriteRenderer>().color = color;
            nails.GetComponent<Rigidbody2D>().gravityScale += .2f;
            print(nails.GetComponent<Rigidbody2D>().gravityScale);
            currentTimer = startTime;
        }
    }

    void FixedUpdate() {
        if (lives <= 0) {
            nails.GetComponent<Rigidbody2D>().gravityScale = 1f;
            SceneManager.LoadScene(1);
        }
    }

    public void SpawnNails()
     {
        // The int overload excludes the upper bound, so only spawnPoints 0 to 2 are ever used.
        int index = Random.Range(0, 3);
        Instantiate(nails, spawnPoints[index].position, Quaternion.identity);
    }
}
