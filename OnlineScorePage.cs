/*
 * Keeps a scoreboard grid with one row per player, keyed by network channel ID. OnEnable creates
 * rows for the local player and for every remote player that has a user state. OnUpdate rebuilds a
 * list ordered by score through Sort, destroys rows for players who left, refreshes the others and
 * adds rows for newcomers. It then renames each row by rank and repositions the grid. During a
 * match Update refreshes at most every 0.3 s; on the result page the board refreshes only on
 * enable and disable, and a row can be clicked to select it.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineScorePage : MonoBehaviour
{
	public UIGrid ScoreList;
	public PlayerScoreScript ScoreTemplate;
	public UILabel ModeDiffTitle;
	
	/// <summary>
	/// Rows by channel ID. A key is added only after its row is built, so enabling the page again
	/// never duplicates rows.
	/// </summary>
	private Dictionary<int, PlayerScoreScript> mPlayerScores = new Dictionary<int, PlayerScoreScript>();
	/// <summary>
	/// Players in descending score order, rebuilt from empty on every OnUpdate.
	/// </summary>
	private List<Player> mPlayers = new List<Player>();
	public bool IsForResultPage = false;
	
	float mLastRefreshTime = 0f;
	float mRefreshTime = 0.3f;
	
	PlayerScoreScript mSelectPlayerScore;
	
	void OnEnable()
	{
		// Restarting the throttle here makes the first timed refresh come one full interval after
		// the page shows.
		mLastRefreshTime = Time.time;
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		if(world != null)
		{
			Player mUserPlayer = world.GetLocalPlayer();
			if( !mPlayerScores.ContainsKey( mUserPlayer.GetChannelID() ) )
			{
				GameObject obj = Instantiate( ScoreTemplate.gameObject ) as GameObject;
				obj.transform.parent = ScoreList.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;		
				
				PlayerScoreScript script = obj.GetComponent<PlayerScoreScript>();		
				script.Init( mUserPlayer );
				
				mPlayerScores.Add( mUserPlayer.GetChannelID(), script);
			}
			foreach(Player remotePlayer in world.GetRemotePlayers())
			{
				// Remote rows need a user state because PlayerScoreScript.Init reads the rank from
				// it.
				if( !mPlayerScores.ContainsKey( remotePlayer.GetChannelID() ) && remotePlayer!=null && (remotePlayer as RemotePlayer).GetUserState()!=null)
				{
					GameObject remoteObj = Instantiate( ScoreTemplate.gameObject ) as GameObject;
					remoteObj.transform.parent = ScoreList.transform;
					remoteObj.transform.localPosition = Vector3.zero;
					remoteObj.transform.localRotation = Quaternion.identity;
					remoteObj.transform.localScale = Vector3.one;
					
					PlayerScoreScript remoteScript = remoteObj.GetComponent<PlayerScoreScript>();
					remoteScript.Init( remotePlayer );
					
					mPlayerScores.Add( remotePlayer.GetChannelID(), remoteScript);
				}
			}
			ScoreList.Reposition();
		}
		if(IsForResultPage)
		{
			OnUpdate();
			foreach( PlayerScoreScript player in mPlayerScores.Values )
			{
				// Handlers are added on each enable and removed in OnDisable, so a row never gets
				// the same handler twice.
				UIEventListener.Get(player.gameObject).onClick += OnButtonClick;
			}
		}
		// The header matches the special column that each row fills: damage in boss-versus-player
		// mode, occupation otherwise.
		if(ModeDiffTitle!=null)
		{
            if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
            {
                ModeDiffTitle.text = "DAMAGE";
            }
            else
            {
                ModeDiffTitle.text = "OCCUPY";
            }
		}
	}
	
	void OnDisable()
	{
		if(IsForResultPage)
		{
			OnUpdate();
			foreach( PlayerScoreScript player in mPlayerScores.Values )
			{
				UIEventListener.Get(player.gameObject).onClick -= OnButtonClick;
			}
		}
	}
	
	void Update()
	{
		// The result page is static, so only the match board polls, and at most once per
		// mRefreshTime.
		if(!IsForResultPage && Time.time - mLastRefreshTime > mRefreshTime)
		{
			mLastRefreshTime = Time.time;
			OnUpdate();
		}
	}
	
	protected void OnUpdate()
	{
		mPlayers.Clear();
		
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		if( world != null )
		{
			Sort(world.GetLocalPlayer());
			
			List<int> needRemoveList = new List<int>();
			// Departed players are collected first and removed after the loop, because removing
			// from a dictionary while enumerating its keys throws.
			foreach( int playerID in mPlayerScores.Keys )
			{
				if( playerID != world.GetLocalPlayer().GetChannelID() && !world.RemotePlayerExists( playerID ) )
				{
					needRemoveList.Add(playerID);
					mPlayerScores[playerID].SelfDestrution();
				}
			}
			foreach( int needRemoveIndex in needRemoveList )
			{
				mPlayerScores.Remove(needRemoveIndex);
			}
			
			foreach( PlayerScoreScript player in mPlayerScores.Values )
			{
				player.OnUpdate();
			}
			
			foreach(Player remotePlayer in world.GetRemotePlayers())
			{
				if( mPlayerScores.ContainsKey( remotePlayer.GetChannelID() ) || (remotePlayer as RemotePlayer).GetUserState()!=null )
				{
					Sort(remotePlayer);
				}
				
				if( !mPlayerScores.ContainsKey( remotePlayer.GetChannelID() ) && remotePlayer!=null && (remotePlayer as RemotePlayer).GetUserState()!=null)
				{
					GameObject obj = Instantiate( ScoreTemplate.gameObject ) as GameObject;
					obj.transform.parent = ScoreList.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
					
					PlayerScoreScript script = obj.GetComponent<PlayerScoreScript>();
					script.Init( remotePlayer );
					
					mPlayerScores.Add( remotePlayer.GetChannelID(), script);
				}
			}
			// Each row's name gets its rank index here, before the grid is laid out again.
			for(int i=0; i<mPlayers.Count; i++)
			{
				mPlayerScores[mPlayers[i].GetChannelID()].UpdateName(i);
			}
			ScoreList.Reposition();
		}
	}
	
	/// <summary>
	/// Inserts a player into mPlayers, kept in descending Score, by binary search, and always
	/// returns true. A score at or above the first goes to the front, and one at or below the last
	/// goes to the end. Otherwise left always holds a higher score and right a lower one. For
	/// example, with [50, 30, 10] and a new score of 20: mid 1 holds 30, which is above 20, so left
	/// becomes 1, the gap closes and 20 goes in at index 2.
	/// </summary>
	public bool Sort(Player newPlayer)
	{
		if(mPlayers.Count==0)
		{
			mPlayers.Add( newPlayer );
		}
		else
		{
			int left=0;
			int right=mPlayers.Count-1;
			int mid=(left+right)/2;
			if(newPlayer.VSStatistics.Score >= mPlayers[left].VSStatistics.Score)
			{
				mPlayers.Insert( left, newPlayer );
			}
			else if(newPlayer.VSStatistics.Score <= mPlayers[right].VSStatistics.Score)
			{
				mPlayers.Insert( right+1, newPlayer );
			}
			else
			{
				while( (right-left)>1 )
				{
					float midVal = mPlayers[mid].VSStatistics.Score;
					// An equal score ends the search, and the new player goes right after that
					// one.
					if(newPlayer.VSStatistics.Score == midVal)
					{
						left = mid;
						break;
					}
					else if(newPlayer.VSStatistics.Score < midVal)
					{
						left = mid;
					}					
					else
					{
						right = mid;						
					}
					mid = (left + right)/2;
				}
				mPlayers.Insert( left+1, newPlayer );
			}
		}
		return true;
	}
	
	/// <summary>
	/// Toggles the selection. Clicking the selected row clears it, and clicking another row moves
	/// the highlight, so at most one row is highlighted.
	/// </summary>
	public void OnButtonClick(GameObject go)
  	{
		foreach( PlayerScoreScript player in mPlayerScores.Values )
		{
			if( player.gameObject==go )
			{
				if( mSelectPlayerScore==player )
				{
					AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_CANCEL );
					player.SetHighlight(false);
					mSelectPlayerScore = null;
				}
				else
				{
					AudioManager.GetInstance().PlaySound( AudioName.MENU_BOTTON_OK );
					if(mSelectPlayerScore!=null)
					{
						mSelectPlayerScore.SetHighlight(false);
					}					
					mSelectPlayerScore = player;
					mSelectPlayerScore.SetHighlight(true);
				}
				break;
			}
		}
  	}
}
