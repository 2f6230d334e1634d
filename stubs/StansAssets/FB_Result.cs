// Stand-in for Stan's Assets Facebook results (FB_Result, FB_PostResult, FB_AppInviteResult, FB_AppRequestResult).
public class FB_Result
{
    public FB_Result(bool isSucceeded, string rawData, string error)
    {
        IsSucceeded = isSucceeded;
        RawData = rawData;
        Error = error;
    }

    public bool IsSucceeded { get; private set; }

    public string RawData { get; private set; }

    public string Error { get; private set; }
}

public class FB_PostResult : FB_Result
{
    /// <summary>
    /// These result types always succeed here, with no error; the pack's results report the real
    /// outcome.
    /// </summary>
    public FB_PostResult(string postId) : base(true, "{\"id\":\"" + postId + "\"}", null)
    {
        PostId = postId;
    }

    public string PostId { get; private set; }
}

public class FB_AppInviteResult : FB_Result
{
    public FB_AppInviteResult(string rawData) : base(true, rawData, null)
    {
    }
}

public class FB_AppRequestResult : FB_Result
{
    public FB_AppRequestResult(string rawData) : base(true, rawData, null)
    {
    }
}
