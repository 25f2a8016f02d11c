// Stand-in for the Facebook SDK's FBResult (Unity SDK 5/6): the answer of a call and its error.
public class FBResult
{
	public FBResult(string error)
	{
		Error = error;
	}

	public string Error { get; private set; }
}
