public enum ObjectState
{
    normal,
    freze,
    hot
}
