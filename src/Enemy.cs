/*
 * Moves each enemy downward every frame, removes it once it falls below y -7, and handles trigger
 * contacts: a Rocket or Magnet contact spawns the explosion and adds point through GameManager,
 * while a Player contact calls Submarine.TakeDamage without scoring.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;
    public int point = 1;
    public Rigidbody2D rb2dEnemy;
    public GameObject[] enemies;
    [SerializeField]
    private GameObject enemyXplosionFrefab;
    /// <summary>
    /// Holds the first Enemy to run Awake; later enemies leave it unchanged.
    /// </summary>
    public static Enemy instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<Enemy>();
        }
    }

    void Start()
    {
        rb2dEnemy = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        // Translate defaults to local space, so a spawn point's rotation turns the direction of
        // travel.
        transform.Translate(Vector3.down * speed * Time.deltaTime);

        if (transform.position.y < -7f)
        {
                Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Rocket")
        {
            // The rocket is removed along with the enemy.
            Destroy(other.gameObject);
            if (enemyXplosionFrefab != null)
            {
                GameObject enemyXplosion = Instantiate(enemyXplosionFrefab);
                enemyXplosion.transform.position = transform.position;
                // The explosion object is removed one second after it appears.
                Destroy(enemyXplosion, 1f);
            }
            GameManager.instance.IncreasePoints(point);
            Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Player")
        {
            Submarine.instance.TakeDamage();
            if (enemyXplosionFrefab != null)
            {
                GameObject enemyXplosion = Instantiate(enemyXplosionFrefab);
                enemyXplosion.transform.position = transform.position;
                Destroy(enemyXplosion, 1f);
            }
            Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Magnet")
        {
            
            if (enemyXplosionFrefab != null)
            {
                GameObject enemyXplosion = Instantiate(enemyXplosionFrefab);
                enemyXplosion.transform.position = transform.position;
                Destroy(enemyXplosion, 1f);
            }
            GameManager.instance.IncreasePoints(point);
            Destroy(gameObject);
        }
    }
}
