// Stand-ins for the online services that UserManage holds and nothing calls, which can't be had here:
// ShareSDK (sign-in and sharing), AdSDK (ads) and GameCenter (leaderboards). Types only.
namespace cn.sharesdk.unity3d
{
    public class ShareSDK
    {
    }
}

public class AdSDK
{
}

public class GameCenter
{
}
