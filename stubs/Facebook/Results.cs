// Stands in for the Facebook SDK for Unity: the results its calls hand to their callbacks (see FB.cs).
namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IShareResult, IAppRequestResult, IGraphResult
    {
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }
}
