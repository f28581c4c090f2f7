// Stand-in for the Facebook SDK (sign-in and share service; not rebuilt): prints what it would
// share and calls back.
using System;

namespace Facebook.Unity
{
	public interface IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public static class FB
	{
		class ShareResult : IShareResult
		{
		}

		public static void Init ()
		{
			Console.WriteLine ("Facebook ready");
		}

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
			FacebookDelegate<IShareResult> callback)
		{
			Console.WriteLine ("Sharing on Facebook: " + contentTitle + ", " + contentDescription + ", " + contentURL + ", " + photoURL);
			callback (new ShareResult ());
		}
	}
}
