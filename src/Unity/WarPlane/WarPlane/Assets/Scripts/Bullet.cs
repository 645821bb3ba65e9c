/*
 * Moves a bullet along its up direction at the current upgraded bullet speed, and removes it on
 * any trigger contact.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    Rigidbody2D rb;

    void Start(){
        rb = GetComponent<Rigidbody2D>();

        rb.velocity = transform.up * FindObjectOfType<UpgradeController>().bullSpeed;
    }

    private void OnTriggerEnter2D(Collider2D collider){
        Destroy(gameObject);
    }
}
