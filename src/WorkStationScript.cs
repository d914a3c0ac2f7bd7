/*
 * Passes player interaction and activation on to its subscribers as events that carry the player,
 * and highlights its material while it is the player's current station.
 */
using UnityEngine;

public class WorkStationScript : MonoBehaviour
{
    private Renderer station_renderer;
    public event PlayerEventHandler OnInteraction;
    public event PlayerEventHandler OnActivation;
    public delegate void PlayerEventHandler(PlayerControlsScript player);
    // Start is called before the first frame update
    void Start()
    {
        station_renderer = GetComponent<Renderer>();
        // This depends on PlayerControlsScript.Player being set in Awake, which Unity runs before
        // any Start for active objects loaded with the scene.
        PlayerControlsScript.Player.OnWorkStationChange += HandleChange;
    }

    private void HandleChange(object sender, PlayerControlsScript.OnWorkStationChangedEventArgs station_info)
    {
        if (station_info.current_work_station_ == this)
        {
            station_renderer.material.SetFloat("_Heighlights", 0.5f);
        }
        else
        {
            station_renderer.material.SetFloat("_Heighlights", 0);            
        }
    }
    public void Interact()
    {
        OnInteraction?.Invoke(PlayerControlsScript.Player);
    }
    public void Activate()
    {
        OnActivation?.Invoke(PlayerControlsScript.Player);
    }
}
