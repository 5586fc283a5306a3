public enum TimeOfDay
{
    day,
    nightIsComing,
    night,
    dayIsComing
}
