/*
 * Moves the player from input each frame, finds the work station in front of it, and passes input
 * interaction and activation events on to that station. Update runs motion first and then a
 * forward capsule cast. That cast sets current_work_station and raises OnWorkStationChange, which
 * stations use to set their highlight. Awake sets the static Player reference so that stations can
 * reach this instance. Hold, Clear and is_free manage the single object carried under spawn_point,
 * and spawned_object_so records which element it is.
 */
using System;
using UnityEngine;

public class PlayerControlsScript : MonoBehaviour
{
    [SerializeField] private float player_motion_speed = 20.0f;
    [SerializeField] private float player_rotation_speed = 20.0f;
    private PlayerAnimationsScript player_animation;
    private InputManagmentScript input_manager;

    public static PlayerControlsScript Player { get; private set; }
    public event EventHandler<OnWorkStationChangedEventArgs> OnWorkStationChange;
    public class OnWorkStationChangedEventArgs : EventArgs
    {
        public WorkStationScript current_work_station_;
    }


    private float player_base = 0.3f;
    private float player_height = 1;
    private float player_radius = 0.25f;
    private float interaction_distance = 1;
    private WorkStationScript current_work_station;
    [SerializeField] GameObject spawn_point;
    private GameObject spawned_object;
    public ElementSO spawned_object_so;
    private void Awake()
    {
        // A second instance logs the error and leaves Player pointing at the first one, and the
        // second instance is not destroyed.
        if(Player != null)
        {
            Debug.LogError("Singlton class with multible instances");
            return;
        }
        Player = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both components must be on the same GameObject, and input reaches FireInteractions and
        // FireActivations only once these subscriptions are made.
        player_animation = GetComponent<PlayerAnimationsScript>();
        input_manager = GetComponent<InputManagmentScript>();
        input_manager.OnInteraction += FireInteractions;
        input_manager.OnActivation += FireActivations;
    }

    // Update is called once per frame
    void Update()
    {
        HandleMotion();
        HandleInteractions();
    }
    public void Hold(ElementSO element)
    {
        // Nothing is spawned while something is already held, so a call with full hands leaves
        // both the object and spawned_object_so unchanged.
        if (spawned_object == null)
        {
            spawned_object_so = element;
            spawned_object = Instantiate(element.element_prefab, spawn_point.transform);
            spawned_object.transform.localPosition = Vector3.zero;
        }
    }
    public void Clear()
    {
        if (spawned_object != null)
        {
            Destroy(spawned_object.gameObject);
            spawned_object_so = null;
            spawned_object = null;
        }
    }
    public bool is_free()
    {
        return spawned_object == null;
    }
    private void HandleMotion()
    {
        Vector3 motion_direction = input_manager.GetMotionDirection();
        bool is_walking = motion_direction != Vector3.zero;
        float player_motion_distance = Time.deltaTime * player_motion_speed;
        // The capsule runs from 0.3 to 1 unit above the feet with radius 0.25 and is cast only as
        // far as this frame's step, for example 0.4 units at speed 20 and deltaTime 0.02; if the
        // full direction is blocked, each axis is tried alone so the player can slide along walls.
        bool can_move_diagonal = !Physics.CapsuleCast(transform.position + (transform.up * player_base), transform.position + (transform.up * player_height), player_radius, motion_direction, player_motion_distance);
        bool can_move_along_x = can_move_diagonal || !Physics.CapsuleCast(transform.position + (transform.up * player_base), transform.position + (transform.up * player_height), player_radius, new Vector3(motion_direction.x, 0, 0), player_motion_distance);
        bool can_move_along_z = can_move_diagonal || !Physics.CapsuleCast(transform.position + (transform.up * player_base), transform.position + (transform.up * player_height), player_radius, new Vector3(0, 0, motion_direction.z), player_motion_distance);
        if (can_move_diagonal)
        {
            transform.position += motion_direction * player_motion_speed * Time.deltaTime;
        }
        else if (can_move_along_x)
        {
            // The axis fallbacks normalize their component, so sliding moves at full speed even
            // when that axis was only part of the input.
            transform.position += new Vector3(motion_direction.x, 0, 0).normalized * player_motion_speed * Time.deltaTime;
        }
        else if (can_move_along_z)
        {
            transform.position += new Vector3(0, 0, motion_direction.z).normalized * player_motion_speed * Time.deltaTime;
        }
        player_animation.SetWalking(is_walking);
        // Each frame, Slerp turns the facing toward the input by deltaTime times rotation speed,
        // which is 0.02 × 20 = 0.4 of the way; with no input the current forward is kept.
        transform.forward = Vector3.Slerp(transform.forward, motion_direction == Vector3.zero ? transform.forward : motion_direction  , Time.deltaTime * player_rotation_speed);
    }
    private void FireInteractions(object sender, EventArgs args)
    {
        if(current_work_station != null)
        {
            current_work_station.Interact();
        }
    }
    private void FireActivations(object sender, EventArgs args)
    {
        if (current_work_station != null)
        {
            current_work_station.Activate();
        }
    }
    private void HandleInteractions()
    {
        // The interaction capsule starts 0.8 units up and reaches interaction_distance ahead along
        // the facing, and only a hit that carries WorkStationScript counts.
        if (Physics.CapsuleCast(transform.position + (transform.up * (player_base + 0.5f)), transform.position + (transform.up * player_height), player_radius, transform.forward, out RaycastHit hit, interaction_distance) && hit.transform.TryGetComponent<WorkStationScript>(out WorkStationScript work_station))
        {
            // The event is raised only when the station changes, so it does not repeat while the
            // same station stays in front.
            if (work_station != current_work_station)
            {
                current_work_station = work_station;
                OnWorkStationChange?.Invoke(this, new OnWorkStationChangedEventArgs
                {
                    current_work_station_ = current_work_station
                });
            }   
        }
        else
        {
            // In this branch the null event is raised on every frame that nothing is in front.
            current_work_station = null;
            OnWorkStationChange?.Invoke(this, new OnWorkStationChangedEventArgs
            {
                current_work_station_ = null
            });
        }
    }
}
