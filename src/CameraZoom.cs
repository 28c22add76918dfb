/*
 * Slider handler that sets the main camera field of view to 60 degrees plus the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour
{
    void Start()
    {
        GetComponent<Slider>().onValueChanged.AddListener(UpdateSlider);
    }

    void UpdateSlider(float value)
    {
        Camera.main.fieldOfView = 60 + value;
    }
}
