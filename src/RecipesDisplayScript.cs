/*
 * Builds one UI card for each recipe under this object, showing the recipe name and one image per
 * ingredient, and can clear all of the cards.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RecipesDisplayScript : MonoBehaviour
{
    [SerializeField] private GameObject recipe_card;
    [SerializeField] private Image recipe_Image;
    public void AddCard(RecipeSO recipe)
    {
        GameObject card = Instantiate(recipe_card, transform);
        // The card prefab must contain a TextMeshProUGUI and a GridLayoutGroup, and the first of
        // each is used for the name and for the ingredient images.
        TextMeshProUGUI card_text = card.GetComponentsInChildren<TextMeshProUGUI>()[0];
        Transform layout_panel = card.GetComponentsInChildren<GridLayoutGroup>()[0].gameObject.transform;
        foreach(ElementSO element in recipe.ingredients)
        {
            Image image = Instantiate(recipe_Image, layout_panel).GetComponent<Image>();
            image.sprite = element.element_sprite;
        }
        card_text.text = recipe.recipe_name;
    }
    public void RemoveCards()
    {
        foreach(Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
