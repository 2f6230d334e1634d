// Stand-in for Stan's Assets AndroidTwitterManager: holds the token and secret of the Twitter session that SPTwitter signs in.
using SA.Common.Pattern;

public class AndroidTwitterManager : Singleton<AndroidTwitterManager>
{
    public string AccessToken { get; internal set; }

    public string AccessTokenSecret { get; internal set; }
}
