// Stand-in for the Facebook SDK's Facebook.HttpMethod (Unity SDK 5/6): the verb of a Graph API call.
namespace Facebook
{
	public enum HttpMethod
	{
		POST
	}
}
