public enum TableTypes
{
    mixing,
    separate
}
