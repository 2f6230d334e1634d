// Stand-in for the Facebook SDK for Unity's result interfaces (IResult, ILoginResult).
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    internal class LoginResult : ILoginResult
    {
        internal LoginResult(string rawResult, string error)
        {
            RawResult = rawResult;
            Error = error;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }
    }
}
