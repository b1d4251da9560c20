/*
 * Writes a frames-per-second readout to a text element every frame, based on the smoothed frame
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiController : MonoBehaviour
{
    [SerializeField]private float fpsCounter;
    [SerializeField]private float audioVolume;

    [SerializeField]private Text fpsText;
    [SerializeField]private Slider volumeControl;

    void Start()
    {
        fpsText = fpsText.GetComponent<Text>();
    }
    void Update()
    {
        // For example, a smoothed delta of 0.02 seconds gives 1/0.02 = 50, shown as "FPS: 50".
        fpsText.text = ("FPS: " + Mathf.RoundToInt(1/Time.smoothDeltaTime).ToString());
    }
}
