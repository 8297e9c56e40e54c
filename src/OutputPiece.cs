/*
 * Holds one boolean output state that components write and that linked InputPiece objects copy
 * into their own input state.
 */
using UnityEngine;

public class OutputPiece : MonoBehaviour
{
    [Header("Output Variables")]

    public bool _outputState;
}
