/// <summary>
/// Unity saves enum fields as integers, so reordering these changes saved values.
/// </summary>
public enum LogicGateType
{
    AND,
    OR,
    NOT,
    NAND,
    NOR,
    XOR,
    XNOR
}
