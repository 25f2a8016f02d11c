/*
 * Runs a minimap whose markers come from a fixed pool of sprite bundles, collected under the
 * sprite container at wake-up and each tagged with a type key. A caller claims a free bundle of
 * one type under its own key, then moves, scales, rotates or queries it by that key, and releases
 * it alone, all at once, or all except a kept set. Update and query calls ignore keys that are
 * unmapped or whose bundle is inactive. The map image sits under a separate container, centred on
 * its origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMiniMap : MonoBehaviour
{
	/* Field */
	public const string	TYPE_PLAYER_KEY				= "Player";
	public const string	TYPE_QUEST_TARGET			= "QuestTarget";
	public const string	TYPE_QUEST_PROTECT			= "QuestProtect";
	public const string	TYPE_QUEST_ENEMY_AREA		= "QuestEnemyArea";
	public const string TYPE_QUEST_BOMB				= "QuestBomb";
	public const string TYPE_QUEST_BOSS				= "QuestBoss";
	public const string TYPE_PICKUP_VEHICLE			= "PickupVehicle";
	public const string	TYPE_ENEMY_KEY				= "Enemy";
	public const string	TYPE_ENEMY_PLAYER_KEY		= "EnemyPlayer";
	public const string	TYPE_PARTNER_KEY			= "Partner";
	public const string	TYPE_DOMINATION_POINT_KEY	= "Point";
	public const string	TYPE_PICKUP_POINT_KEY		= "PickupPoint";
	public const string TYPE_FLAG					= "Flag";
	public const string	TYPE_FLAG_EFFECT			= "FlagEffect";
	public const string	TYPE_POINT_EFFECT			= "PointEffect";
	public const string	TYPE_POINT_EFFECT_DELAY		= "PointEffectDelay";
	public const string	TYPE_RESPAWN_POINT			= "RespawnPoint";
	
	[SerializeField] private GameObject m_MapContainer;
	[SerializeField] private GameObject m_SpriteContainer;
	/// <summary>
	/// The map size in UI units; it sets the top-left point and is returned by GetMapSize.
	/// </summary>
	[SerializeField] private Vector2 	m_MapScale = new Vector2( 512, 512 );
	
	private UISpriteBundle[] mSpriteBundleList;
	/// <summary>
	/// Maps each caller key to the pool bundle it currently holds.
	/// </summary>
	private Dictionary<string, UISpriteBundle> mSpriteDic = new Dictionary<string, UISpriteBundle>();
	
	private Vector2 mMapTopLeftPoint;
	
	/// <summary>
	/// A move longer than this, in local units, replays the marker's alpha tween.
	/// </summary>
	private float changePositionTolerance = 10.0f;
	
	/* Method */ 
	void Awake()
	{
		// The map is centred on the container origin with y up, so the default 512 by 512 gives
		// (-256, 256).
		mMapTopLeftPoint = new Vector2( -m_MapScale.x / 2, m_MapScale.y / 2 );

		m_MapContainer.transform.localPosition = Vector3.zero;
		m_SpriteContainer.transform.localPosition = Vector3.zero;

		m_MapContainer.transform.localScale = Vector3.one;
		
		// Must in order from top to bottom in Editor
		mSpriteBundleList = m_SpriteContainer.GetComponentsInChildren<UISpriteBundle>( true );
		// Every pooled sprite starts at the origin and hidden, so none counts as taken until it is
		// activated.
		foreach( UISpriteBundle bundle in mSpriteBundleList )
		{
			bundle.sprite.gameObject.transform.localPosition = Vector3.zero;
 			bundle.sprite.gameObject.SetActive ( false );
		}
	}
	
	public void LoadMapResource( GameObject map )
	{
		// The map's local transform is reset so it lines up with the top-left point computed in
		// Awake.
		map.transform.parent = m_MapContainer.transform;
		map.transform.localPosition = Vector3.zero;
		map.transform.localEulerAngles = Vector3.zero;
		map.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Takes the first inactive bundle of the type in pool order. It returns false if the key is
	/// already mapped or no free bundle of that type is left; for example, with two Enemy bundles,
	/// a third enemy key is not shown.
	/// </summary>
	public bool ActivateSpriteIfNot( string spriteKey, string typeKey )
	{
		if( !mSpriteDic.ContainsKey( spriteKey ) )
		{
			foreach( UISpriteBundle bundle in mSpriteBundleList )
			{
				if( bundle.key.Equals( typeKey ) )
				{
					if( !bundle.sprite.gameObject.activeSelf )
					{
						bundle.sprite.gameObject.SetActive( true );
						mSpriteDic.Add( spriteKey, bundle );
						
						return true;
					}	
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Does the same as the overload above, but resets the scale to one and sets width and height
	/// to the truncated size, so 24.7 becomes 24 pixels.
	/// </summary>
	public bool ActivateSpriteIfNot( string spriteKey, string typeKey, float scale )
	{
		if( !mSpriteDic.ContainsKey( spriteKey ) )
		{
			foreach( UISpriteBundle bundle in mSpriteBundleList )
			{
				if( bundle.key.Equals( typeKey ) )
				{
					if( !bundle.sprite.gameObject.activeSelf )
					{
						bundle.sprite.gameObject.SetActive( true );
						
						bundle.sprite.gameObject.transform.localScale = Vector3.one;
						bundle.sprite.height 	= (int)scale;
						bundle.sprite.width 	= (int)scale;
						
						mSpriteDic.Add( spriteKey, bundle );
						
						return true;
					}	
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Copies the kept keys into a list and hands them to the list overload.
	/// </summary>
	public void RemoveSpriteWithout( params string[] spriteKeys )
	{
		List<string> spriteList = new List<string>();
		
		foreach( string spriteKey in spriteKeys )
		{
			spriteList.Add( spriteKey );
		}
		
		RemoveSpriteWithout( spriteList );
		
		spriteList.Clear();
	}
	
	public void RemoveSpriteWithout( List<string> keyList )
	{
		List<string> removeKeyList = new List<string>();
		
		// Keys are gathered first because removing from the dictionary while looping over it would
		// throw.
		foreach( KeyValuePair<string, UISpriteBundle> element in mSpriteDic )
		{
			if( !keyList.Contains( element.Key ) )
			{
				removeKeyList.Add( element.Key );
			}
		}
		
		foreach( string removeKey in removeKeyList )
		{
			mSpriteDic[removeKey].sprite.gameObject.SetActive( false );
			
			mSpriteDic.Remove( removeKey );
			
			// The removed key is also dropped from UIRadar's target effect keys when present
			// there.
			if( UIRadar.mInstance.mTargetEffectKeys.Contains( removeKey ) )
			{
				UIRadar.mInstance.mTargetEffectKeys.Remove( removeKey );
			}
		}
		
		removeKeyList.Clear();
	}
	
	/// <summary>
	/// Hides and unmaps the bundle; unknown keys are ignored.
	/// </summary>
	public bool RemoveSprite( string spriteKey )
	{
		if( mSpriteDic.ContainsKey( spriteKey ) )
		{
			mSpriteDic[spriteKey].sprite.gameObject.SetActive( false );
			
			mSpriteDic.Remove( spriteKey );
			
			return true;
		}
		
		return false;
	}
	
	public void RemoveAllSprite()
	{
		// Hides every pooled sprite, including ones never mapped, and returns the pool to its
		// wake-up state apart from positions.
		mSpriteDic.Clear();
		
		foreach( UISpriteBundle bundle in mSpriteBundleList )
		{
			bundle.sprite.gameObject.SetActive( false );
		}
	}
	
	public void UpdateSpritePos( string key, Vector2 pos )
	{
		if( mSpriteDic.ContainsKey( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			Vector3 oldPos = mSpriteDic[key].transform.localPosition;
			Vector3 newPos = new Vector3( pos.x, pos.y, oldPos.z );

			// The distance is measured from the bundle's own local position, and only z is kept
			// from that position.
			float distance = ( newPos - oldPos ).magnitude;
			if( distance > changePositionTolerance )
			{
				TweenAlpha tween = mSpriteDic[key].sprite.GetComponent<TweenAlpha>();
				if( tween != null )
				{
					tween.Reset();
					tween.PlayForward();
				}
			}
			
			mSpriteDic[key].sprite.transform.localPosition = newPos;
		}
	}
	
	public void UpdateSpriteScale( string key, Vector2 pos )
	{
		if( mSpriteDic.ContainsKey( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			// X and y come from the argument, while z is kept from the bundle's scale.
			mSpriteDic[key].sprite.transform.localScale = new Vector3( pos.x, pos.y, mSpriteDic[key].transform.localScale.z );
		}
	}
	
	public void UpdateSpriteAngle( string key, float angle )
	{
		if( mSpriteDic.ContainsKey ( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			// The angle is negated onto z, so passing 90 sets z to -90; x and y are taken from the
			// bundle.
			mSpriteDic[key].sprite.transform.localEulerAngles = new Vector3( mSpriteDic[key].transform.localEulerAngles.x, mSpriteDic[key].transform.localEulerAngles.y, - angle);
		}
	}
	
	public Vector2 GetMapSize()
	{
		return m_MapScale;
	}
	
	public Vector2 GetMapTopLeftPoint()
	{
		return mMapTopLeftPoint;
	}

	/// <summary>
	/// Returns the bundle's transform, or null when the key is unmapped or its bundle is inactive.
	/// </summary>
	public Transform GetSpriteWorldPosition( string key )
	{
		if( mSpriteDic.ContainsKey( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			return mSpriteDic[key].transform;	
		}
		
		return null;
	}
	
	public UISprite GetSprite( string key )
	{
		if( mSpriteDic.ContainsKey( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			return mSpriteDic[key].sprite;	
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns true only when the key is mapped, its bundle is active, and the bundle's type key
	/// equals typeKey.
	/// </summary>
	public bool HasKeyAndType( string key, string typeKey )
	{
		if( mSpriteDic.ContainsKey( key ) && mSpriteDic[key].gameObject.activeSelf )
		{
			if( mSpriteDic[key].key == typeKey )
			{
				return true;
			}
		}
		
		return false;
	}
}
