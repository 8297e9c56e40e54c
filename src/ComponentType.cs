/// <summary>
/// Names the kinds of switches, measuring instruments and power supply components.
/// </summary>
public enum ComponentType
{
    Switch_ON_OFF,
    Switch_3_States,
    Switch_2_States,
    Multimeter,
    Oscilloscope,
    Power_Supply,
}
