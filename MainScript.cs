/*
 * Drives a scene: once Init builds the game world, every frame it advances the world, and in
 * multiplayer it first ticks the time manager and handles received packets; on destroy it removes
 * player objects unless the world is switching to the boss level.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScript : MonoBehaviour {

	protected NetworkManager networkMgr;
    public bool bInit;
    
    void Start () 
    {
        // Init must run after Start, since this reset keeps Update and LateUpdate idle until Init
        // sets the flag.
        bInit = false;
	}
	
	public void Init()
	{	
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {	
        	// Set only in multiplayer, which matches the only branch of Update that uses it.
        	networkMgr = GameApp.GetInstance().GetNetworkManager();
        }
		
        GameApp.GetInstance().CreateGameWorld();
       
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
        }
        
        bInit = true;     
	}
	
	// Update is called once per frame
	void Update () {
        if (!bInit)
        {
            return;
        }

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            TimeManager.GetInstance().Loop();
            networkMgr.ProcessReceivedPackets();
        }

        GameApp.GetInstance().GetGameWorld().Loop(Time.deltaTime);
	}
	
	void LateUpdate()
	{
		if (!bInit)
        {
            return;
        }
        
		// Unity runs this after every Update in the frame, so LateLoop sees the state left by this
		// frame's Loop.
		GameApp.GetInstance().GetGameWorld().LateLoop(Time.deltaTime);
	} 
	
	void OnDestroy()
	{
        // While the world state is SwitchBossLevel, the local and remote player objects are left
        // alive.
        if (GameApp.GetInstance().GetGameWorld() != null && GameApp.GetInstance().GetGameWorld().State != GameState.SwitchBossLevel)
        {
            if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
            {
                Destroy(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetObject());
            }

            List<RemotePlayer> playerList = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            if (playerList != null)
            {
                foreach (RemotePlayer item in playerList)
                {
                    if (item != null)
                    {
                        Destroy(item.GetObject());
                    }
                }
            }
        }
	}
}
