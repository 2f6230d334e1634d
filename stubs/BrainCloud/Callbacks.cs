// Stand-in for the brainCloud client's callback delegates.
namespace BrainCloud
{
    /// <summary>Gets the whole response, {"status":200,"data":{...}}.</summary>
    public delegate void SuccessCallback(string jsonResponse, object cbObject);

    public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);
}
