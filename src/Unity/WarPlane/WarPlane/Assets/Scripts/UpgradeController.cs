/*
 * Sells three weapon upgrades for money: bullet speed and bullet damage, which Bullet and Plane
 * read, and shot delay, which GunController reads. Each purchase applies the change, takes the
 * money through LevelManager, raises the next cost and counts the upgrade. It then refreshes the
 * labels and plays a coin sound. At the cap a blocking object is shown unless unlimitedUpgrades is
 * set. Once all three counters equal their caps, Update loads the end screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    string times = "X ";
    
    [Header("bull speed")]
    [SerializeField] int bullSpeedCost = 5;
    public float bullSpeed = 10f;
    [SerializeField] float bullSpeedMaxUpgrades = 10;
    [SerializeField] float bullSpeedToAdd = 1;
    /// <summary>
    /// A fixed step, so with the defaults bullet speed costs 5, 7, 9 and so on.
    /// </summary>
    [SerializeField] int costGroth = 2;

    float bullSpeedUpgrades = 0;

    [SerializeField] Text bullSpeedText;
    [SerializeField] Text bullSpeedUpgradesText;
    [SerializeField] GameObject bullSpeedBlock;

    [Header("Bull damage")]
    [SerializeField] int bullDamageCost = 5;
    public float bullDamage = 10f;
    [SerializeField] float bullDamageMaxUpgrades = 10;
    [SerializeField] float bullDamageToAdd = 1;
    [SerializeField] int bullDamageCostGroth = 5;

    float bullDamageUpgrades = 0;

    [SerializeField] Text bullDamageText;
    [SerializeField] Text bullDamageUpgradesText;
    [SerializeField] GameObject bullDamageBlock;

    [Header("Shot speed")]
    [SerializeField] int shotSpeedCost = 5;
    [Tooltip("Time in seconds devided by 100")]
    public float shotSpeed = 5;
    /// <summary>
    /// Subtracted from shotSpeed on each purchase, so with the default of 1 each upgrade cuts the
    /// delay by 0.01 seconds.
    /// </summary>
    [SerializeField] float shotSpeedToSub = 1;
    [SerializeField] int shotSpeedCostGroth = 8;
    [Tooltip("Needs to be smaller than shotSpeed")]
    public float shotSpeedMaxUpgrades = 20;

    float shotSpeedUpgrades = 0;

    [SerializeField] Text shotSpeedText;
    [SerializeField] Text shotSpeedUpgradesText;
    [SerializeField] GameObject shotSpeedBlock;

    [Space]
    [SerializeField] GameObject upgradeCanvas;

    LevelManager levelManager;

    AudioManager audioManager;

    public bool unlimitedUpgrades;
    
    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        levelManager = FindObjectOfType<LevelManager>();
        
        UpdateTexts();
        TurnOffCanvas();
    }

    private void Update() {
        // Checked every frame. The counters rise in whole steps, so the float equality holds
        // exactly when each counter reaches its cap.
        if(shotSpeedUpgrades == shotSpeedMaxUpgrades && bullDamageUpgrades == bullDamageMaxUpgrades && bullSpeedUpgrades == bullSpeedMaxUpgrades)
        {
            FindObjectOfType<SceneLoader>().LoadEndScreen();
        }
    }

    public void UpdateTexts(){
        bullSpeedText.text = times + bullSpeedCost.ToString();
        // Shown as count/max, such as 3/10.
        bullSpeedUpgradesText.text = bullSpeedUpgrades + "/" + bullSpeedMaxUpgrades;

        bullDamageText.text = times + bullDamageCost.ToString();
        bullDamageUpgradesText.text = bullDamageUpgrades + "/" + bullDamageMaxUpgrades;

        shotSpeedText.text = times + shotSpeedCost.ToString();
        shotSpeedUpgradesText.text = shotSpeedUpgrades + "/" + shotSpeedMaxUpgrades;
    }

    public void TurnOffCanvas(){
        upgradeCanvas.SetActive(false);
        // Restores normal time after LevelManager paused it on opening a canvas, and lets a canvas
        // open and the gun fire again.
        Time.timeScale = 1f;
        levelManager.canIOpen = true;
        levelManager.isAllowedToShoot = true;
    }

    public void UpgradeBullSpeed(){
        // Money is compared before anything changes, so a failed purchase leaves every value as it
        // was.
        if(levelManager.money >= bullSpeedCost){
            bullSpeed += bullSpeedToAdd;
            levelManager.SubMoney(bullSpeedCost);
            bullSpeedCost += costGroth;
            bullSpeedUpgrades += 1;
            UpdateTexts();
            audioManager.PlaySound("Coin");

            // The block object is shown only when the count equals the cap exactly and
            // unlimitedUpgrades is off.
            if(bullSpeedUpgrades == bullSpeedMaxUpgrades && !unlimitedUpgrades)
            {
                bullSpeedBlock.SetActive(true);
            }
        }
        else{
            print("not enough money");
        }
    }
    public void UpgradeBullDamage(){
        if(levelManager.money >= bullDamageCost){
            bullDamage += bullDamageToAdd;
            levelManager.SubMoney(bullDamageCost);
            bullDamageCost += bullDamageCostGroth;
            // The step grows as well, so with the defaults the cost runs 5, 10, 16, 23.
            bullDamageCostGroth += 1;
            bullDamageUpgrades += 1;
            UpdateTexts();
            audioManager.PlaySound("Coin");

            if(bullDamageUpgrades == bullDamageMaxUpgrades && !unlimitedUpgrades)
            {
                bullDamageBlock.SetActive(true);
            }
        }
        else{
            print("not enough money");
        }
    }
    public void UpgradeShotSpeed(){
        if(levelManager.money >= shotSpeedCost){
            shotSpeed -= shotSpeedToSub;
            levelManager.SubMoney(shotSpeedCost);
            shotSpeedCost += shotSpeedCostGroth;
            // With the defaults the cost runs 5, 13, 22, 32, since the step starts at 8 and rises
            // by one each time.
            shotSpeedCostGroth += 1;
            shotSpeedUpgrades += 1;
            UpdateTexts();
            audioManager.PlaySound("Coin");

            if(shotSpeedUpgrades == shotSpeedMaxUpgrades && !unlimitedUpgrades)
            {
                shotSpeedBlock.SetActive(true);
            }
        }
        else{
            print("not enough money");
        }
    }
}
