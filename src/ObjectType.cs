public enum ObjectType
{
    start,
    mixed,
    separated,
    changed
}
