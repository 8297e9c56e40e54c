/*
 * Lamp that shows and passes on its input. Each frame it copies the input piece's state into
 * _ledState and on to its own output piece. When the input differs from the last frame, it turns
 * the material's emission keyword and the light object on or off. Start sets the visuals once from
 * the initial input, so later frames react only to changes.
 */
using UnityEngine;

public class LED : MonoBehaviour
{
    [Header("LED Variables")]
    [SerializeField]
    bool _input;

    bool _output;

    public bool _ledState;

    bool previousInput;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    [SerializeField]
    Material ledMaterial;

    [SerializeField]
    GameObject ledLight;

    void Start()
    {
        CheckInput();

        if (_input == true)
        {
            if (ledMaterial != null)
            {
                ledMaterial.EnableKeyword("_EMISSION");
                ledLight.SetActive(true);
            }
        }
        else
        {
            if (ledMaterial != null)
            {
                ledMaterial.DisableKeyword("_EMISSION");
                ledLight.SetActive(false);
            }
        }

        previousInput = _input;
    }

    void Update()
    {
        CheckInput();
        LEDCheck();
    }

    public void CheckInput()
    {
        _input = _inputScript._inputState;
        _ledState = _input;
        _output = _input;
        _outputScript._outputState = _output;
    }

    void LEDCheck()
    {
        // Returning on unchanged frames avoids toggling the keyword and light every frame;
        // previousInput is updated only after a real change.
        if (_input == previousInput)
        {
            return;
        }

        if (_input == true)
        {
            if (ledMaterial != null && ledLight != null)
            {
                ledMaterial.EnableKeyword("_EMISSION");
                ledLight.SetActive(true);
            }
        }
        else
        {
            if (ledMaterial != null && ledLight != null)
            {
                ledMaterial.DisableKeyword("_EMISSION");
                ledLight.SetActive(false);
            }
        }

        previousInput = _input;
    }
}
