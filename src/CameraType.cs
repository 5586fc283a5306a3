public enum CameraType
{
    follow,
    observ,
    lookAtpoint
}
