/*
 * Turns gathered ingredients into money. Start writes the cost and price labels and then hides the
 * sell canvas. Each Create method checks LevelManager's stock and, if it is enough, subtracts the
 * ingredients, refreshes their labels, adds the price and plays the coin sound; otherwise it
 * prints a message. Ingredient indices are 0 for koko, 1 for strawberry and 2 for vanila, matching
 * LevelManager's ingredient arrays. TurnOffCanvas unpauses the game and lets a canvas open and the
 * gun shoot again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Selling : MonoBehaviour
{
    LevelManager levelManager;

    /// <summary>
    /// Prefix written before every cost and price number.
    /// </summary>
    [SerializeField] string times = "X ";

    [SerializeField] GameObject sellCanvas;

    [Header("koko Donut")]

    [SerializeField] int kokoDonutCost = 5;
    [SerializeField] int kokoDonutPrice = 20;

    [SerializeField] Text kokoDonutCostText;
    [SerializeField] Text kokoPriceText;

    [Header("strawberry Donut")]

    [SerializeField] int strawberryDonutCost = 5;
    [SerializeField] int strawberryDonutPrice = 20;

    [SerializeField] Text strawberryDonutCostText;
    [SerializeField] Text strawPriceText;

    [Header("vanila Donut")]

    [SerializeField] int vanilaDonutCost = 5;
    [SerializeField] int vanilaDonutPrice = 20;

    [SerializeField] Text vanilaDonutCostText;
    [SerializeField] Text vanilaPriceText;

    [Header("vanila-Koko Donut")]

    [SerializeField] int[] vanilaKokoDonutCosts;
    [SerializeField] int vanilaKokoDonutPrice = 20;

    [SerializeField] Text[] vanilaKokoDonutCostTexts;
    [SerializeField] Text vanilaKokoPriceText;

    [Header("Koko-Straw Donut")]

    [SerializeField] int[] kokoStrawDonutCosts;
    [SerializeField] int kokoStrawDonutPrice = 20;

    [SerializeField] Text[] kokoStrawDonutCostTexts;
    [SerializeField] Text kokoStrawPriceText;

    [Header("vanila-Straw Donut")]

    [SerializeField] int[] vanilaStrawDonutCosts;
    [SerializeField] int vanilaStrawDonutPrice = 20;

    [SerializeField] Text[] vanilaStrawDonutCostTexts;
    [SerializeField] Text vanilaStrawPriceText;

    AudioManager audioManager;

    void Start(){
        audioManager = FindObjectOfType<AudioManager>();

        // Shared position into the parallel text and cost arrays, reset before each loop.
        int index = 0;

        levelManager = FindObjectOfType<LevelManager>();

        kokoDonutCostText.text = times + kokoDonutCost.ToString();
        kokoPriceText.text = times + kokoDonutPrice.ToString();

        strawberryDonutCostText.text = times + strawberryDonutCost.ToString();
        strawPriceText.text = times + strawberryDonutPrice.ToString();

        vanilaDonutCostText.text = times + vanilaDonutCost.ToString();
        vanilaPriceText.text = times + vanilaDonutPrice.ToString();

        // The loop walks the texts by index, so the cost array needs at least as many entries as
        // the text array.
        foreach (Text vanilaKokoDonutCostText in vanilaKokoDonutCostTexts)
        {
            vanilaKokoDonutCostTexts[index].text = times + vanilaKokoDonutCosts[index].ToString();
            vanilaKokoPriceText.text = times + vanilaKokoDonutPrice.ToString();
            index++;
        }

        index = 0;

        foreach (Text kokoStrawDonutCostText in kokoStrawDonutCostTexts)
        {
            kokoStrawDonutCostTexts[index].text = times + kokoStrawDonutCosts[index].ToString();
            kokoStrawPriceText.text = times + kokoStrawDonutPrice.ToString();
            index++;
        }
        
        index = 0;

        foreach (Text vanilaStrawDonutCostText in vanilaStrawDonutCostTexts)
        {
            vanilaStrawDonutCostTexts[index].text = times + vanilaStrawDonutCosts[index].ToString();
            vanilaStrawPriceText.text = times + vanilaStrawDonutPrice.ToString();
            index++;
        }

        // Hides the canvas and restores the time scale and the LevelManager flags, so play starts
        // unpaused.
        TurnOffCanvas();
    }

    public void TurnOffCanvas(){
        sellCanvas.SetActive(false);
        Time.timeScale = 1f;
        levelManager.canIOpen = true;
        levelManager.isAllowedToShoot = true;
    }

    public void CreateKokoDonut(){
        // Example: 7 koko against a cost of 5 leaves 2 and adds 20 money. With 4 koko nothing
        // changes.
        if(levelManager.GetIngredientAmount(0) >= kokoDonutCost) {
            levelManager.SubIngredientAmount(0, kokoDonutCost);
            // SubIngredientAmount does not touch the label, so adding zero here refreshes it.
            levelManager.UpdateIngredientText(0, 0);
            levelManager.AddMoney(kokoDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough koko");
        }
    }

    public void CreateStrawberryDonut(){
        // Same steps as the koko donut, using ingredient 1.
        if(levelManager.GetIngredientAmount(1) >= strawberryDonutCost) {
            levelManager.SubIngredientAmount(1, strawberryDonutCost);
            levelManager.UpdateIngredientText(1, 0);
            levelManager.AddMoney(strawberryDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough strawberries");
        }
    }

    public void CreateVanilaDonut(){
        // Same steps again, using ingredient 2.
        if(levelManager.GetIngredientAmount(2) >= vanilaDonutCost) {
            levelManager.SubIngredientAmount(2, vanilaDonutCost);
            levelManager.UpdateIngredientText(2, 0);
            levelManager.AddMoney(vanilaDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough vanila");
        }
    }

    public void CreateVanilaKokoDonut(){
        // Both ingredients are checked before either is subtracted, so a shortage of one leaves
        // both untouched.
        if(levelManager.GetIngredientAmount(2) >= vanilaKokoDonutCosts[0] && levelManager.GetIngredientAmount(0) >= vanilaKokoDonutCosts[1]) {
            levelManager.SubIngredientAmount(2, vanilaKokoDonutCosts[0]);
            levelManager.SubIngredientAmount(0, vanilaKokoDonutCosts[1]);
            levelManager.UpdateIngredientText(2, 0);
            levelManager.UpdateIngredientText(0, 0);
            levelManager.AddMoney(vanilaKokoDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough vanila or koko");
        }
    }

    public void CreateKokoStrawDonut(){
        // Koko stock is checked against entry 0 and strawberry stock against entry 1.
        if(levelManager.GetIngredientAmount(0) >= kokoStrawDonutCosts[0] && levelManager.GetIngredientAmount(1) >= kokoStrawDonutCosts[1]) {
            levelManager.SubIngredientAmount(0, kokoStrawDonutCosts[0]);
            levelManager.SubIngredientAmount(1, kokoStrawDonutCosts[1]);
            levelManager.UpdateIngredientText(0, 0);
            levelManager.UpdateIngredientText(1, 0);
            levelManager.AddMoney(kokoStrawDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough straw or koko");
        }
    }

    public void CreateVanilaStrawDonut(){
        // Vanila stock is checked against entry 0 and strawberry stock against entry 1.
        if(levelManager.GetIngredientAmount(2) >= vanilaStrawDonutCosts[0] && levelManager.GetIngredientAmount(1) >= vanilaStrawDonutCosts[1]) {
            levelManager.SubIngredientAmount(2, vanilaStrawDonutCosts[0]);
            levelManager.SubIngredientAmount(1, vanilaStrawDonutCosts[1]);
            levelManager.UpdateIngredientText(2, 0);
            levelManager.UpdateIngredientText(1, 0);
            levelManager.AddMoney(vanilaStrawDonutPrice);
            audioManager.PlaySound("Coin");
        }
        else{
            print("Not enough vanila or straw");
        }
    }
}
