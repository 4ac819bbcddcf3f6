/// <summary>
/// The part of a character's body a BodyComponent stands for.
/// </summary>
public enum BodyType
{
    Head,
    Body,
    Arm,
    Leg,
}
