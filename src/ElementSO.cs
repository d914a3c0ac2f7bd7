/*
 * Data asset for any item the player can carry, with its look, its type string and its ingredient
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Element", menuName = "Element")]
public class ElementSO : ScriptableObject
{
    public string element_name;
    public Color element_main_color;
    public GameObject element_prefab;
    public Sprite element_sprite;
    public string type;
    public List<ElementSO> ingredients;
    public int ingredients_count;
}
