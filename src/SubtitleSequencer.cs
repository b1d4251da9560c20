/*
 * Start and Update are empty, so attaching this component changes nothing while running.
 */
using UnityEngine;
using UnityEngine.UI;


public class SubtitleSequencer : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
