/*
 * Runs a flask workstation that takes up to three different essences from the player, brews them
 * over time and hands back one mixture element. A state enum drives it. Empty and HasFluid accept
 * essences, activation in HasFluid starts the brewing coroutine, and HasPotion gives the mixture
 * to a free player and resets the flask. Each accepted essence tints the next content object and
 * is added to the mixture's ingredient list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class TripleFlask : Interactable
{
    private int color_count;
    [SerializeField] private float processing_time = 5;
    [SerializeField] private GameObject mixture_prefab;
    [SerializeField] private GameObject[] contents;
    [SerializeField] private GameManager game_manager;
    private Color base_color;
    private enum State { Empty, HasFluid, Brewing, HasPotion };
    private State state;
    [SerializeField] private Image slider;
    [SerializeField] Canvas slider_canvas;
    private ElementSO mixture;
    // Start is called before the first frame update
    void Start()
    {
        slider_canvas.gameObject.SetActive(false);
        base_color = contents[0].GetComponent<Renderer>().material.color;
        // The first mixture instance is created here; each one handed to the player is replaced
        // with a new one.
        mixture = ScriptableObject.CreateInstance<ElementSO>();
        mixture.name = "Elemental Mixture";
        mixture.type = "Mixture";
        mixture.element_prefab = mixture_prefab;
        mixture.ingredients = new List<ElementSO>();
        mixture.ingredients_count = 0;
    }

    protected override void FirePlayerInteraction()
    {
        if(state == State.Empty || state == State.HasFluid)
        {
            if(state == State.Empty)
            {
                // Each new mixture gets its ingredient list here, before its first essence.
                mixture.ingredients = new List<ElementSO>();
                mixture.ingredients_count = 0;
            }
            // An essence is taken only when the player holds one, it is not already in this
            // mixture and a slot remains; color_count indexes the content object to tint, so a
            // fourth essence is refused.
            if (!player.is_free()&&!Included(player.spawned_object_so) && player.spawned_object_so.type == "Essense"&&color_count < 3)
            {
                contents[color_count].GetComponent<ColorManager>().UpdateColors_1(player.spawned_object_so.element_main_color);
                color_count++;
                state = State.HasFluid;
                mixture.ingredients.Add(player.spawned_object_so);
                mixture.ingredients_count++;
                player.Clear();
            }
        }
        else if(state == State.HasPotion)
        {
            if(player.is_free())
            {
                // Only the tinted slots are reset, and they go back to the color read from the
                // first content object in Start.
                for(int i = 0;i < color_count; i++)
                {
                    contents[i].GetComponent<ColorManager>().UpdateColors_1(base_color);
                }
                color_count = 0;
                state = State.Empty;
                player.Hold(mixture);
                // The flask goes on with a new mixture, so the one handed out keeps its ingredients.
                mixture = ScriptableObject.CreateInstance<ElementSO>();
                mixture.name = "Elemental Mixture";
                mixture.type = "Mixture";
                mixture.element_prefab = mixture_prefab;
            }
        }
    }
    protected override void FireActivation()
    {
        // Activation is ignored while brewing or while holding a potion, so only one coroutine
        // runs for each batch.
        if(state == State.HasFluid)
        {
            StartCoroutine(BrewingTimer());
        }
    }
    private IEnumerator BrewingTimer()
    {
        // If the game manager is not running, the coroutine ends without changing state and the
        // flask stays in HasFluid.
        if (game_manager.is_runninng)
        {
            slider_canvas.gameObject.SetActive(true);
            state = State.Brewing;
            float time = 0;
            while (time < processing_time)
            {
                time += Time.deltaTime;
                // fillAmount grows from 0 toward 1; with a processing_time of 5 it reaches 0.5
                // after about 2.5 seconds.
                slider.fillAmount = time / processing_time;
                yield return null;
            }
            slider.fillAmount = 0;
            slider_canvas.gameObject.SetActive(false);
            state = State.HasPotion;            
        }
        yield return null;
    }
    private bool Included(ElementSO element)
    {
        bool contained = false;
        // Ingredients are compared by ElementSO reference, so the same essence asset cannot be
        // added twice.
        foreach (ElementSO ingredient in mixture.ingredients)
        {
            if (ingredient == element)
            {
                contained = true;
                break;
            }
        }
        return contained;
    }
}
