/*
 * Sets the bar's x scale to the parent Plane's health fraction and keeps its height.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    [SerializeField] private Transform hpBar;

    public void UpdateHealthBar()
    {
        hpBar.localScale = new Vector2(GetComponentInParent<Plane>().GetHealthInPercent(), hpBar.localScale.y);
    }
}
