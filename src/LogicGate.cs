/*
 * Evaluates a configurable logic gate from up to four linked input pieces and writes the result to
 * one output piece each frame. gateInputsCount decides how many inputs are read and which set of
 * formulas applies; gateType picks the operation. Update computes the output from the cached
 * input1 to input4 before refreshing them, so an input change reaches the output one frame later.
 */
using UnityEngine;

public class LogicGate : MonoBehaviour
{
    [Header("Input Variables")]

    public InputPiece _input_1_Script;
    public InputPiece _input_2_Script;
    public InputPiece _input_3_Script;
    public InputPiece _input_4_Script;

    [Space]
    [Header("Output Variables")]

    public OutputPiece _output_1_Script;

    [Space]
    [Header("Logic Gate Settings")]

    public LogicGateType gateType;
    public LogicGateInputsCount gateInputsCount;

    /// <summary>
    /// Cached input values refreshed by CheckInputs; those beyond gateInputsCount are neither
    /// refreshed nor used by GetOutput.
    /// </summary>
    [HideInInspector]
    public bool input1;
    [HideInInspector]
    public bool input2;
    [HideInInspector]
    public bool input3;
    [HideInInspector]
    public bool input4;

    /// <summary>
    /// Last result of GetOutput, also pushed into _output_1_Script each frame.
    /// </summary>
    [HideInInspector]
    public bool output;

    /// <summary>
    /// Reads only the cached fields, never the input pieces; any count or type combination without
    /// a case returns false.
    /// </summary>
    public bool GetOutput()
    {
        if (gateInputsCount == LogicGateInputsCount.One_Input)
        {
            // With one input only NOT is defined; any other gateType gives false whatever input1
            // is, so a one-input AND is always off.
            return gateType == LogicGateType.NOT && (!input1);
        }
        else if (gateInputsCount == LogicGateInputsCount.Two_Inputs)
        {
            switch (gateType)
            {
                case LogicGateType.AND:
                    return input1 && input2;
                case LogicGateType.OR:
                    return input1 || input2;
                case LogicGateType.NAND:
                    return !(input1 && input2);
                case LogicGateType.NOR:
                    return !(input1 || input2);
                case LogicGateType.XOR:
                    // Two-input XOR is true when the inputs differ; XNOR is true when they are
                    // equal.
                    return input1 ^ input2;
                case LogicGateType.XNOR:
                    return input1 == input2;
                default:
                    return false;
            }
        }
        else if (gateInputsCount == LogicGateInputsCount.Three_Inputs)
        {
            switch (gateType)
            {
                case LogicGateType.AND:
                    return input1 && input2 && input3;
                case LogicGateType.OR:
                    return input1 || input2 || input3;
                case LogicGateType.NAND:
                    return !(input1 && input2 && input3);
                case LogicGateType.NOR:
                    return !(input1 || input2 || input3);
                case LogicGateType.XOR:
                    // Chained XOR is true when an odd number of inputs are on, for example true,
                    // true, true gives true.
                    return input1 ^ input2 ^ input3;
                case LogicGateType.XNOR:
                    // Equal to the negated three-way XOR, so it is true for an even count of on
                    // inputs: true, true, false gives false == false, true; all three on gives
                    // false == true, false.
                    return (input1 ^ input2) == input3;
                default:
                    return false;
            }
        }
        else if (gateInputsCount == LogicGateInputsCount.Four_Inputs)
        {
            switch (gateType)
            {
                case LogicGateType.AND:
                    return input1 && input2 && input3 && input4;
                case LogicGateType.OR:
                    return input1 || input2 || input3 || input4;
                case LogicGateType.NAND:
                    return !(input1 && input2 && input3 && input4);
                case LogicGateType.NOR:
                    return !(input1 || input2 || input3 || input4);
                case LogicGateType.XOR:
                    return input1 ^ input2 ^ input3 ^ input4;
                case LogicGateType.XNOR:
                    // Also the negated XOR, so it is true for an even count: all four on gives
                    // (true) == true, true; only input1 on gives true == false, false.
                    return (input1 ^ input2 ^ input3) == input4;
                default:
                    return false;
            }
        }
        return false;
    }

    public void Update()
    {
        output = GetOutput();
        // Requires _output_1_Script to be assigned; it is written every frame without a null
        // check.
        _output_1_Script._outputState = output;
        CheckInputs();
    }

    /// <summary>
    /// Reads just the first N input pieces, N coming from gateInputsCount.
    /// </summary>
    public void CheckInputs()
    {
        switch (gateInputsCount)
        {
            case LogicGateInputsCount.One_Input:
                if (_input_1_Script != null)
                {
                    input1 = _input_1_Script._inputState;
                }
                else
                {
                    Debug.Log("Something wrong with _input_1_Script");
                }
                break;
            case LogicGateInputsCount.Two_Inputs:
                // Both references must be set; if either is missing neither cache is updated, and
                // the gate keeps computing from the previous values.
                if (_input_1_Script != null && _input_2_Script != null)
                {
                    input1 = _input_1_Script._inputState;
                    input2 = _input_2_Script._inputState;
                }
                else
                {
                    Debug.Log("Something wrong with _input_1_Script or _input_2_Script reference");
                }
                break;
            case LogicGateInputsCount.Three_Inputs:
                if (_input_1_Script != null && _input_2_Script != null && _input_3_Script != null)
                {
                    input1 = _input_1_Script._inputState;
                    input2 = _input_2_Script._inputState;
                    input3 = _input_3_Script._inputState;
                }
                else
                {
                    Debug.Log("Something wrong with _input_1_Script, _input_2_Script or _input_3_Script reference");
                }
                break;
            case LogicGateInputsCount.Four_Inputs:
                if (_input_1_Script != null && _input_2_Script != null && _input_3_Script != null && _input_4_Script != null)
                {
                    input1 = _input_1_Script._inputState;
                    input2 = _input_2_Script._inputState;
                    input3 = _input_3_Script._inputState;
                    input4 = _input_4_Script._inputState;
                }
                else
                {
                    Debug.Log("Something wrong with _input_1_Script, _input_2_Script, _input_3_Script or _input_4_Script reference");
                }
                break;
            default:
                break;
        }
    }
}
