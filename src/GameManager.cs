/*
 * Runs one timed round. One coroutine adds a random recipe every time_between_recipes seconds
 * while fewer than four are open, and another counts up to game_time before ending the game.
 * CheckRecipe matches a delivered element against the open recipes, removes the first match and
 * raises the score, and each change redraws the cards. Other scripts read is_runninng to stop
 * input and brewing.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [SerializeField] private RecipeSO[] Recipes;
    [SerializeField] private List<RecipeSO> current_recipes;

    [SerializeField] private RecipesDisplayScript display_script;

    [SerializeField] private float time_between_recipes = 7f;
    [SerializeField] private float game_time = 180f;
    [SerializeField] private float current_time;

    [SerializeField] private TextMeshProUGUI score_ui_element;

    [SerializeField] private TextMeshProUGUI final_score_ui_element;

    [SerializeField] private GameObject game_over_panel;

    [SerializeField] private Image clock_ui_element;

    private int recipe_count = 0;
    private int score = 0;
    public bool is_runninng = true;
    private void Start()
    {
        StartCoroutine(RecipesAddition());
        StartCoroutine(Clock());
    }
    private void AddRecipe()
    {
        // The integer Random.Range excludes its upper bound, so any index can be chosen and the
        // same recipe can be open twice.
        int index = Random.Range(0, Recipes.Length);
        current_recipes.Add(Recipes[index]);
        recipe_count++;
        UpdateCards();
    }

    private void UpdateCards()
    {
        // Cards are rebuilt from scratch so the display follows current_recipes in order.
        display_script.RemoveCards();
        foreach(RecipeSO recipe in current_recipes)
        {
            display_script.AddCard(recipe);
        }
    }

    public bool CheckRecipe(ElementSO element)
    {
        bool recipe_completed = false;
        RecipeSO recipe_to_remove = null;

        foreach(RecipeSO recipe in current_recipes)
        {
            // A recipe matches when its size equals the element's count and each recipe ingredient
            // appears somewhere in the element's list by reference; repeats are not counted, so a
            // recipe of A, A matches an element of A, B.
            if(recipe.ingredients.Count == element.ingredients_count)
            {
                bool is_matching = true;
                foreach(ElementSO recipe_element in recipe.ingredients)
                {
                    bool is_found = false;
                    foreach(ElementSO ingredient in element.ingredients)
                    {
                        if(ingredient == recipe_element)
                        {
                            is_found = true;
                            break;
                        }
                    }
                    if (!is_found)
                    {
                        is_matching = false;
                        break;
                    }
                }
                if(is_matching)
                {
                    recipe_completed = true;
                    recipe_to_remove = recipe;
                    break;
                }
            }
        }
        if (recipe_completed)
        {
            current_recipes.Remove(recipe_to_remove);
            recipe_count--;
            score++;
            // The score is shown as five digits; for example, 7 becomes 00007.
            score_ui_element.text = score.ToString().PadLeft(5, '0');
            UpdateCards();
        }

        return recipe_completed;
    }

    IEnumerator RecipesAddition()
    {
        while (is_runninng)
        {
            // At most four recipes are open, and the running flag is checked again only after each
            // wait.
            if(recipe_count<4)
            {
                AddRecipe();
            }
            yield return new WaitForSeconds(time_between_recipes);
        }
    }

    IEnumerator Clock()
    {
        while (current_time < game_time)
        {
            current_time +=  Time.deltaTime;
            // The clock fill drains from 1 to 0; at 45 of 180 seconds it is 0.75.
            clock_ui_element.fillAmount = 1 - current_time / game_time;
            yield return null;
        }
        GameOver();
    }
    private void GameOver()
    {
        is_runninng = false;
        game_over_panel.SetActive(true);
        final_score_ui_element.text = string.Format("Score : {0}", score);
    }
    public void reload()
    {
        // Restarts by loading the scene at build index 0.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
