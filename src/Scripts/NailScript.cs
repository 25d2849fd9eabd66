using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NailScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    public float upForce;

    void Update()
    {    
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        Player player = GameObject.Find("Player").GetComponent<Player>();

        if (collision.gameObject.tag == "Player") { //if touching player, launched upward.
                // With gravity off, the launch speed stays constant and the nail keeps rising.
                GetComponent<Rigidbody2D>().gravityScale = 0;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, upForce);
        }
        if (collision.gameObject.tag == "Ground") { //if touching ground, DELETED and decrement lives.
            // Each nail reaching the ground costs one life; GameManagerScript loads scene 1 once
            // lives reach zero.
            GameObject.Find("GameManager").GetComponent<GameManagerScript>().lives--;
            Destroy(this.gameObject);
        }
        if (collision.gameObject.tag == "Zeppelin") {
            Destroy(this.gameObject);
        }
    }
    
}
