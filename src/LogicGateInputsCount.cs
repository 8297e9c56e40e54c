/// <summary>
/// Unity saves enum fields as integers, so reordering these changes saved values.
/// </summary>
public enum LogicGateInputsCount
{
    One_Input,
    Two_Inputs,
    Three_Inputs,
    Four_Inputs
}
