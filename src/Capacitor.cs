/*
 * Simulates a capacitor between an input piece and an output piece. Each frame it watches the
 * input for edges. A rising edge starts a coroutine that raises an integer charge one step per
 * _chargeDelay, up to a limit chosen by _capType (3, 5, 8 or 10). A falling edge starts one that
 * lowers the charge one step per _dischargeDelay. The output is on whenever the charge is above
 * zero, and each step shows _textures[charge], so the list needs at least limit + 1 entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Capacitor : MonoBehaviour
{
    [Header("Component Variables")]

    [SerializeField]
    Material _material;

    [SerializeField]
    List<Texture> _textures;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    /// <summary>
    /// Last input seen by CheckInput; only a difference from it counts as an edge, so charging or
    /// discharging starts once per transition rather than every frame.
    /// </summary>
    bool _previousInputState;

    [SerializeField]
    int _capacitorCharge;

    int _maxCapacitorCharge;

    [SerializeField]
    float _chargeDelay = 0.1f;

    [SerializeField]
    float _dischargeDelay = 1f;

    /// <summary>
    /// Handle of the running charge or discharge coroutine, kept so the next edge can stop it
    /// before the opposite one starts.
    /// </summary>
    Coroutine _currentCoroutine;

    public enum CapacitorType
    {
        three_seconds,
        five_seconds,
        eight_seconds,
        ten_seconds,
    }

    public CapacitorType _capType;

    void Start()
    {
        // Seeding the previous state here lets Start handle an input that is already high, without
        // CheckInput seeing a false edge on the first frame.
        _previousInputState = _inputScript._inputState;
        _material.mainTexture = _textures[0];

        if (_inputScript._inputState)
        {
            ChargeCapacitor();
        }
    }

    void Update()
    {
        CheckInput();
    }

    void CheckInput()
    {
        if (_inputScript._inputState != _previousInputState)
        {
            if (_inputScript._inputState)
            {
                ChargeCapacitor();
            }
            else
            {
                DischargeCapacitor();
            }

            _previousInputState = _inputScript._inputState;
        }

        // The output follows the charge, not the input: after the input drops, the output stays on
        // until discharge brings the charge to 0.
        if (_capacitorCharge > 0)
        {
            _outputScript._outputState = true;
        }
        else
        {
            _outputScript._outputState = false;
        }
    }

    void ChargeCapacitor()
    {
        if (_currentCoroutine != null)
        {
            StopCoroutine(_currentCoroutine);
        }

        // The enum value only picks how many charge steps to run; the time per step comes from
        // _chargeDelay.
        if (_capType == CapacitorType.three_seconds)
        {
            _currentCoroutine = StartCoroutine(ChargeDelay(3));
        }
        else if (_capType == CapacitorType.five_seconds)
        {
            _currentCoroutine = StartCoroutine(ChargeDelay(5));
        }
        else if (_capType == CapacitorType.eight_seconds)
        {
            _currentCoroutine = StartCoroutine(ChargeDelay(8));
        }
        else if (_capType == CapacitorType.ten_seconds)
        {
            _currentCoroutine = StartCoroutine(ChargeDelay(10));
        }
    }

    /// <summary>
    /// Counts from the current charge up to _type, so a partly charged capacitor finishes from
    /// where it stopped. For example, with charge 2 and _type 5, three steps run before the charge
    /// is full.
    /// </summary>
    IEnumerator ChargeDelay(int _type)
    {
        for (var i = _capacitorCharge; i < _type; i++)
        {
            yield return new WaitForSeconds(_chargeDelay);

            // Keeps the charge from passing _type even though the loop bound was fixed from the
            // starting charge.
            if (_capacitorCharge < _type)
            {
                _capacitorCharge++;
            }
            _material.mainTexture = _textures[_capacitorCharge];
           
        }
    }

    void DischargeCapacitor()
    {
        if (_currentCoroutine != null)
        {
            StopCoroutine(_currentCoroutine);
        }

        // All four types start the same discharge; _capType matters only for the charge limit.
        if (_capType == CapacitorType.three_seconds)
        {
            _currentCoroutine = StartCoroutine(DischargeDelay());
        }
        else if (_capType == CapacitorType.five_seconds)
        {
            _currentCoroutine = StartCoroutine(DischargeDelay());
        }
        else if (_capType == CapacitorType.eight_seconds)
        {
            _currentCoroutine = StartCoroutine(DischargeDelay());
        }
        else if (_capType == CapacitorType.ten_seconds)
        {
            _currentCoroutine = StartCoroutine(DischargeDelay());
        }
    }

    IEnumerator DischargeDelay()
    {
        // Counts down from the current charge, showing texture i before decrementing. For example,
        // with charge 3 and a 1 s delay, textures 2, 1 and 0 appear over 3 s, and the output goes
        // off once the charge reaches 0.
        for (var i = _capacitorCharge - 1; i >= 0; i--)
        {
            yield return new WaitForSeconds(_dischargeDelay);

            _material.mainTexture = _textures[i];
            if (_capacitorCharge > 0)
            {
                _capacitorCharge--;
            }
        }
    }
}
