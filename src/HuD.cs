/*
 * Draws the player's hearts and XP bar and keeps them in step with GameManager through its events.
 * Start subscribes first, then builds one heart per point of max health and draws current health
 * and XP, so GameManager.Instance must exist by then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HuD : MonoBehaviour
{
    [Header("Heart UI")]
    public GameObject heartPrefab;
    public Transform heartContainer;
    private List<HealthUI> hearts = new List<HealthUI>();

    [Header("XP Bar")]
    public Image xpFill;

    void Start()
    {
        GameManager.Instance.OnLifeValueChanged.AddListener(UpdateHearts);
        GameManager.Instance.OnMaxLifeGained.AddListener(AddHeart);
        GameManager.Instance.OnExpGained.AddListener(UpdateXPBar);
        GameManager.Instance.OnLevelUp.AddListener(OnLevelUp);

        InitializeHearts(GameManager.Instance.MaxHealth);
        UpdateHearts(GameManager.Instance.CurrentHealth);
        UpdateXPBar(GameManager.Instance.Exp);
    }

    void InitializeHearts(int maxHealth)
    {
        for (int i = 0; i < maxHealth; i++)
        {
            GameObject heart = Instantiate(heartPrefab, heartContainer);
            HealthUI heartUI = heart.GetComponent<HealthUI>();
            hearts.Add(heartUI);
        }
    }

    void AddHeart(int newMaxHealth)
    {
        GameObject heart = Instantiate(heartPrefab, heartContainer);
        HealthUI heartUI = heart.GetComponent<HealthUI>();
        hearts.Add(heartUI);

        UpdateHearts(GameManager.Instance.CurrentHealth);
    }

    void UpdateHearts(int currentHealth)
    {
        // Hearts below currentHealth are full: with 5 hearts and health 3, hearts 0 to 2 are full
        // and 3 to 4 empty.
        for (int i = 0; i < hearts.Count; i++)
            hearts[i].SetFull(i < currentHealth);
    }

    void UpdateXPBar(int currentXP)
    {
        // Held as a float so the division is fractional: 30 XP of 100 fills 0.3 of the bar.
        float requiredXP = GameManager.Instance.XPToLevel;
        xpFill.fillAmount = currentXP / requiredXP;
    }

    void OnLevelUp(int newLevel)
    {
        UpdateXPBar(GameManager.Instance.Exp);
    }
}
