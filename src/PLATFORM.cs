public enum PLATFORM
{
    YOUKE//游客
}
