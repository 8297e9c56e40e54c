/*
 * Copies an input piece's on/off state to an output piece, and starts or stops the "Buzzer" sound
 * through the shared AudioManager when that state flips.
 */
using UnityEngine;

public class Buzzer : MonoBehaviour
{
    [Header("Buzzer component variables")]
    public bool _buzzerState;
    private bool _previousBuzzerState;
    [SerializeField] private InputPiece _inputScript;
    [SerializeField] private OutputPiece _outputScript;


    void Start()
    {
        // Syncs the starting state without playing a sound.
        _buzzerState = _inputScript._inputState;
        _outputScript._outputState = _buzzerState;
    }

    // Update is called once per frame
    void Update()
    {
        // Acting only on a change means Play runs once per switch-on, not every frame.
        if (_inputScript._inputState != _buzzerState)
            {
            _buzzerState = _inputScript._inputState;
            _outputScript._outputState = _buzzerState;
            if (_buzzerState)
            {
                Debug.Log("Buzzer is On");
                AudioManager.instance.Play("Buzzer");
            }
            else
            {
                AudioManager.instance.Stop("Buzzer");
            }
            Debug.Log("Buzzer State Changed");
            return;
            }
    }


    private void OnDisable()
    {
        // Stops a buzz left playing while the object was on.
        AudioManager.instance.Stop("Buzzer");
    }

}
