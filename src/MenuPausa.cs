/*
 * Binds a slider to the volume of the AudioSource on the object tagged Ambient. Each enable finds
 * that source again, sets the slider to its current volume and subscribes; disabling removes the
 * slider's listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPausa : MonoBehaviour {

    AudioSource ambient;
    public Slider slider;

    private void OnEnable()
    {
        ambient = GameObject.FindGameObjectWithTag("Ambient").GetComponent<AudioSource>();
        slider.value = ambient.volume;
        slider.onValueChanged.AddListener(SetAmbientVolume);

    }

    private void OnDisable()
    {
        slider.onValueChanged.RemoveAllListeners();
    }

    public void SetAmbientVolume(float volume)
    {
        ambient.volume = volume;
    }


}
