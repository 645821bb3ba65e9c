/*
 * Holds the player's money and ingredient counts, shows them in UI texts, and switches between the
 * sell and upgrade canvases. Opening the first canvas pauses the game and blocks shooting.
 * canIOpen then stays false until Selling or UpgradeController closes a canvas and resets both
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [SerializeField] private Text MoneyText;

    [SerializeField] private Text[] ingredientTexts;
    /// <summary>
    /// Parallel to ingredientTexts by index. Selling uses indices 0, 1 and 2.
    /// </summary>
    [SerializeField] private int[] ingredientAmounts;

    [SerializeField] private GameObject sellCanvas;
    [SerializeField] private GameObject upgradeCanvas;

    [HideInInspector] public int money;
    [HideInInspector] public bool canIOpen = true;
    public bool isAllowedToShoot = true;

    void Start()
    {
        UpdateMoney();

        for (int i = 0; i < ingredientTexts.Length; i++)
        {
            UpdateIngredientText(i, 0);
        }
    }

    public void TurnOnSellCanvas() {
        if(canIOpen){
            isAllowedToShoot = false;
            sellCanvas.SetActive(true);
            Time.timeScale = 0f;
            canIOpen = false;
            return;
        }

        // With a canvas already open, this only swaps over from the upgrade canvas. If the sell
        // canvas is already showing, nothing changes.
        if(upgradeCanvas.activeInHierarchy)
        {
            sellCanvas.SetActive(true);
            upgradeCanvas.SetActive(false);
        }
    }

    public void TurnOnUpgradeCanvas() {
        if(canIOpen){
            isAllowedToShoot = false;
            upgradeCanvas.SetActive(true);
            Time.timeScale = 0f;
            canIOpen = false;
            return;
        }

        if(sellCanvas.activeInHierarchy){
            sellCanvas.SetActive(false);
            upgradeCanvas.SetActive(true);
        }
    }

    public void UpdateIngredientText(int ingredientIndex, int ingredientAmountToAdd)
    {
        // Shows and stores the sum. An amount of 3 with 5 added displays and keeps 8, and adding 0
        // only refreshes the text.
        ingredientTexts[ingredientIndex].text = (ingredientAmounts[ingredientIndex] + ingredientAmountToAdd).ToString();
        ingredientAmounts[ingredientIndex] += ingredientAmountToAdd;
    }

    public int GetIngredientAmount(int ingredientIndex)
    {
        return ingredientAmounts[ingredientIndex];
    }

    public void SubIngredientAmount(int ingredientIndex, int ingredientAmountToSub)
    {
        // Leaves the label unchanged, so Selling calls UpdateIngredientText with 0 afterward.
        ingredientAmounts[ingredientIndex] -= ingredientAmountToSub;
    }

    public void SubMoney(int moneyToSub)
    {
        money -= moneyToSub;
        UpdateMoney();
    }

    public void AddMoney(int moneyToAdd)
    {
        money += moneyToAdd;
        UpdateMoney();
    }

    private void UpdateMoney()
    {
        MoneyText.text = money.ToString();
    }
}
