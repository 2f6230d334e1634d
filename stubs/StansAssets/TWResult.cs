// Stand-in for Stan's Assets Twitter result and user info (TWResult, TwitterUserInfo).
public class TWResult
{
    public TWResult(bool isSucceeded, string data)
    {
        IsSucceeded = isSucceeded;
        this.data = data;
    }

    public bool IsSucceeded { get; private set; }

    public string data { get; private set; }
}

public class TwitterUserInfo
{
    public TwitterUserInfo(string id)
    {
        this.id = id;
    }

    public string id { get; private set; }
}
