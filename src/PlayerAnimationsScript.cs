using UnityEngine;

/// <summary>
/// Drives the Animator's walking flag.
/// </summary>
public class PlayerAnimationsScript : MonoBehaviour
{
    private Animator player_animator;
    /// <summary>
    /// Must match the Animator parameter name exactly.
    /// </summary>
    private string is_walking_parameter = "is_walking";
    // Start is called before the first frame update
    void Start()
    {
        player_animator = GetComponent<Animator>();
    }
    public void SetWalking(bool is_walking)
    {
        player_animator.SetBool(is_walking_parameter, is_walking);
    }
}
