// Stand-in for the native ad SDK's banner size.
namespace com.lorroza.sdk
{
    public enum AMBannerSize
    {
        STANDARD
    }
}
