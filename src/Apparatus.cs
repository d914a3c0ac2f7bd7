/*
 * Runs a brewing station as a five-step state machine: a held Mixture is poured in, then a
 * Modifier is added, an activation input brews it over processing_time seconds, and the finished
 * potion goes back to a player with free hands. All ingredient data collects in one ElementSO
 * built in Start. Its list is rebuilt from each poured mixture and extended by the modifier.
 * ColorManager components on contentsIn and contentsOut show the ingredient colors, and the
 * brewing coroutine drives a fill slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Apparatus : Interactable
{
    /// <summary>
    /// Brewing length in seconds, also used as the divisor for the slider fill.
    /// </summary>
    [SerializeField] private float processing_time = 5f;
    [SerializeField] private GameObject potion_prefab;
    [SerializeField] private GameObject contentsIn;
    [SerializeField] private GameObject contentsOut;

    [SerializeField] private GameObject MushroomSpawn;
    [SerializeField] private GameManager game_manager;

    //i know it's an implementation of a simple state machine
    private enum State
    {
        Empty,
        HasMixure,
        HasModifier,
        Brewing,
        HasPotion,
    }


    private GameObject mushroom;
    private Color base_color;
    private State state = State.Empty;
    [SerializeField] Image slider;
    [SerializeField] Canvas slider_canvas;
    /// <summary>
    /// The single potion record this station fills; it gets a new ingredient list on each pour and
    /// is handed to the player when taken.
    /// </summary>
    ElementSO potion;
    private void Start()
    {
        slider_canvas.gameObject.SetActive(false);
        contentsIn.gameObject.SetActive(false);
        contentsOut.gameObject.SetActive(false);
        potion = ScriptableObject.CreateInstance<ElementSO>();
        potion.name = "Complete Potion";
        potion.type = "Potion";
        potion.element_prefab = potion_prefab;
        potion.ingredients = new();
        potion.ingredients_count = 0;
    }

    protected override void FirePlayerInteraction()
    {
        if (state == State.Empty)
        {
            if (!player.is_free() && player.spawned_object_so.type == "Mixture")
            {
                contentsIn.SetActive(true);
                // A new list is made so that adding the modifier later does not change the list
                // held by the poured mixture's ElementSO.
                potion.ingredients = new List<ElementSO>(player.spawned_object_so.ingredients);
                potion.ingredients_count = player.spawned_object_so.ingredients_count;
                // Only counts 1 to 3 get colors; any other count leaves contentsIn with its
                // previous material.
                if (potion.ingredients_count == 1)
                {
                    contentsIn.GetComponent<ColorManager>().UpdateColors_1(potion.ingredients[0].element_main_color);
                }
                else if (potion.ingredients_count == 2)
                {
                    contentsIn.GetComponent<ColorManager>().UpdateColors_2(potion.ingredients[0].element_main_color, potion.ingredients[1].element_main_color, 0f, 0.05f);
                }
                else if (potion.ingredients_count == 3)
                {
                    contentsIn.GetComponent<ColorManager>().UpdateColors_3(potion.ingredients[0].element_main_color, potion.ingredients[1].element_main_color, potion.ingredients[2].element_main_color, 0f, 0.05f);
                }
                    player.Clear();
                state = State.HasMixure;
            }
        }
        else if (state == State.HasMixure)
        {
            if (!player.is_free() && player.spawned_object_so.type == "Modifier")
            {
                potion.ingredients.Add(player.spawned_object_so);
                potion.ingredients_count++;
                // The modifier's prefab is shown under MushroomSpawn and kept so the brewing
                // coroutine can destroy it when brewing ends.
                mushroom = Instantiate(player.spawned_object_so.element_prefab, MushroomSpawn.transform);
                player.Clear();
                state = State.HasModifier;
            }
        }
        else if((state == State.HasPotion) && player.is_free())
        {
            contentsOut.SetActive(false);
            state = State.Empty;
            player.Hold( potion );
        }
    }

    protected override void FireActivation()
    {
        // Only a station holding a mixture plus a modifier starts brewing; once the coroutine sets
        // Brewing, further activations are ignored.
        if (state == State.HasModifier)
        {
            StartCoroutine(BrewingTimer());
        }
    }

    IEnumerator BrewingTimer()
    {
        // If the round has ended, nothing happens and the state stays HasModifier.
        if (game_manager.is_runninng)
        {
            slider_canvas.gameObject.SetActive(true);
            state = State.Brewing;

            float time = 0f;
            // Fill rises from 0 to 1 by frame time; for example, with 5 seconds and a 0.02 second
            // frame, one step adds 0.004.
            while (time < processing_time)
            {
                time += Time.deltaTime;
                slider.fillAmount = time / processing_time;
                yield return null;
            }
            slider.fillAmount = 0f;
            slider_canvas.gameObject.SetActive(false);

            Destroy(mushroom.gameObject);
            contentsIn.SetActive(false);
            contentsOut.SetActive(true);
            // The count now includes the modifier as its last entry, so it is one higher than at
            // pouring, and only the earlier entries are colored: a two-ingredient mixture plus a
            // modifier gives 3 and a two-color gradient.
            if (potion.ingredients_count == 2)
            {
                contentsOut.GetComponent<ColorManager>().UpdateColors_1(potion.ingredients[0].element_main_color);
            }
            else if (potion.ingredients_count == 3)
            {
                contentsOut.GetComponent<ColorManager>().UpdateColors_2(potion.ingredients[0].element_main_color, potion.ingredients[1].element_main_color, 0f, 0.05f);
            }
            else if (potion.ingredients_count == 4)
            {
                contentsOut.GetComponent<ColorManager>().UpdateColors_3(potion.ingredients[0].element_main_color, potion.ingredients[1].element_main_color, potion.ingredients[2].element_main_color, 0f, 0.05f);
            }
            state = State.HasPotion;
        }
        yield return null;
    }
}
