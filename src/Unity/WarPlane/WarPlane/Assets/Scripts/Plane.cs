/*
 * Flies an enemy plane across the screen and takes bullet damage. When damage destroys it, it adds
 * its ingredient reward to LevelManager. Its direction and sprite flip come from the side
 * PlaneSpawner chose last, which is this plane's side because the next spawn comes a second later.
 */
using UnityEngine;

public class Plane : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;

    [SerializeField] private int ingredientIndex;

    [SerializeField] private float planeSpeed = 100f;
    [SerializeField] private float planeSpeedDif = 5f;

    [SerializeField] private float maxHealth = 100f;

    private int ingredientAmount = 5;
    private float health = 100f;

    private LevelManager levelManager;

    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();

        health = maxHealth;
        
        // Speed is drawn from planeSpeed ± planeSpeedDif, 95 to 105 by default. Side 1 spawns at x
        // 10 and moves left, and side -1 spawns at x -10 and moves right.
        Vector3 moveDir = transform.right * Random.Range(planeSpeed - planeSpeedDif, planeSpeed + planeSpeedDif) * -1;
        rb.velocity = moveDir * FindObjectOfType<PlaneSpawner>().GetSide();

        transform.localScale = new Vector2(FindObjectOfType<PlaneSpawner>().GetSide(), 1);
    }

    private void OnTriggerEnter2D(Collider2D collision){
        if(collision.gameObject.tag == "Bullet")
        {
            ProcesHit();
        }
    }

    private void ProcesHit(){
        health -= FindObjectOfType<UpgradeController>().bullDamage;
        GetComponentInChildren<HealthBar>().UpdateHealthBar();

        // A kill credits ingredientAmount, 5, to this plane's ingredient index before the object
        // is destroyed.
        if(health <= 0)
        {
            levelManager.UpdateIngredientText(ingredientIndex, ingredientAmount);
            FindObjectOfType<AudioManager>().PlaySound("Explode");

            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision) 
    {
        Destroy(gameObject);
    }

    public float GetHealthInPercent()
    {
        return health / maxHealth;
    }
}
