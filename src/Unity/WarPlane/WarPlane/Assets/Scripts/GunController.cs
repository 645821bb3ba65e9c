/*
 * Turns the gun toward the mouse every frame and fires a bullet on left click. A shot needs both
 * this object's readyToShoot flag and LevelManager's isAllowedToShoot. UpgradeController supplies
 * the cooldown length and the test for whether a cooldown runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunController : MonoBehaviour
{

    Camera cam;
    Rigidbody2D rb;
    UpgradeController upgradeController;

    public GameObject bullet;

    public Transform gunPos;

    public bool readyToShoot = true;

    void Start()
    {
        cam = Camera.main;
        rb = gameObject.GetComponent<Rigidbody2D>();
        upgradeController = FindObjectOfType<UpgradeController>();
    }

    void Update()
    {
        LookTowardsMouse();

        if(Input.GetMouseButtonDown(0) && readyToShoot && FindObjectOfType<LevelManager>().isAllowedToShoot){
            FindObjectOfType<AudioManager>().PlaySound("Shoot");
            Instantiate(bullet, gunPos.position, gunPos.rotation);

            // A cooldown runs only while shotSpeedMaxUpgrades is no greater than shotSpeed. With
            // the defaults 20 and 5 the test fails and readyToShoot stays true.
            if(upgradeController.shotSpeedMaxUpgrades <= upgradeController.shotSpeed){
                StartCoroutine(WaitForShooting());
            }
            else{
                readyToShoot = true;
            }
        }
    }

    IEnumerator WaitForShooting()
    {
        readyToShoot = false;

        // This is unscaled time, so the delay still passes while Time.timeScale is 0. A shotSpeed
        // of 5 gives 0.05 seconds.
        yield return new WaitForSecondsRealtime(upgradeController.shotSpeed / 100);

        readyToShoot = true;
    }

    private void LookTowardsMouse(){
        Vector2 lookDir = (Vector2)cam.ScreenToWorldPoint(Input.mousePosition) - rb.position;
        // Atan2 measures the angle from the x axis, and subtracting 90 degrees points the object's
        // up axis at the cursor.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90; 
        rb.rotation = angle;
    }
}
