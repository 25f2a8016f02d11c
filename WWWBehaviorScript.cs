using UnityEngine;

public class WWWBehaviorScript : MonoBehaviour
{
	protected WWWManager mWWWManager;
	
	// Use this for initialization
	void Start ()
	{
		mWWWManager = GameApp.GetInstance().GetWWWManager();
	}
	
	// Update is called once per frame
	void Update ()
	{
		mWWWManager.ProcessReceivedPackets();
	}

	public void SendRequest( WWWRequest request)
	{
		if(GameApp.GetInstance().IsConnectedToInternet()) {
			StartCoroutine(request.Send());
		}
	}
}
