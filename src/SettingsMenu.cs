using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsMenu : MonoBehaviour
{
    bool paused = false;
    [SerializeField] private GameObject settingsPanel;
    [SerializeField] private GameObject controlsPanel;
    [SerializeField] private Animator animator;
    [SerializeField] private Rigidbody playerRB;
    [SerializeField] private PlayerControl player;


    [SerializeField]
    private TMP_InputField groundSpeedValue,
    inAirSpeedValue,
    groundSpeedRampUpValue,
    groundSpeedRampDownValue,
    groundedGravityValue,
    inAirGravityValue,
    jumpForceValue,
    groundedDragValue,
    inAirDragValue,
    jumpAnimationSpeedValue,
    runAnimataionSpeedValue,
    idleAnimationSpeedValue,
    wallJumpAnimationValue,
    pushOfWallHeightValue,
    clingToWallDelayValue,
    playerMassValue,
    mouseSensValue,
    lThumbStickValue,
    rThumbStickValue;

    [SerializeField] private Button defaultSettingsButton, restartLevelButton, exitGameButton;
    void Start()
    {
        groundSpeedValue = groundSpeedValue.GetComponent<TMP_InputField>();
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (!paused)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                paused = true;
            }
            else
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
                paused = false;
            }
        }
    }
    /// <summary>
    /// Turns one panel off and the other on, so only the controls panel shows; the next handler
    /// does the reverse.
    /// </summary>
    public void ControlsMenuButton()
    {
        settingsPanel.SetActive(false);
        controlsPanel.SetActive(true);
    }
    public void SettingsMenuButton()
    {
        controlsPanel.SetActive(false);
        settingsPanel.SetActive(true);
    }
    public void GroundSpeed()
    {
        float value;
        // float.Parse throws a FormatException on empty or non-numeric text and reads the decimal
        // separator of the current culture.
        value = float.Parse(groundSpeedValue.text);
        
    }
    public void JumpForce()
    {
        float value;
        value = float.Parse(jumpForceValue.text);
        
    }
}
