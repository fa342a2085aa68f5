/*
 * Copies the sibling Slider's value into a Text label every frame, skipping any frame where either
 * reference is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderWithText : MonoBehaviour {

    public Text text;

    private Slider slider;

	void Awake()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        if (slider && text)
        {
            text.text = slider.value.ToString();
        }
        
    }
}
