/*
 * Shows one region's boss missions in a carousel and lets the player launch only the current one.
 * Init filters the mission definitions, spawns one item per boss and scrolls to the current boss.
 * Each frame, Update turns the scroll position into an item index, shows either the start button
 * or the lock text, and eases the view onto that item unless a drag is in progress.
 * GetRestoreParams and Restore pass the three Init arguments around so the screen can be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH;
using Elravan.Locale;
using Elravan.Resources;
using evtedor.slapi.defTypes;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BossesController : GuiController, IRestoreGUI
{
	private const string BOSS_ICONS_BUNDLE = "BossIcons";

	[SerializeField]
	private Transform _container;

	[SerializeField]
	private ScrollRect _scrollRect;

	[SerializeField]
	private Button _startButton;

	[SerializeField]
	private Text _lockerText;

	[SerializeField]
	private GameObject _bossItem;

	private Action _onStart;

	[Dependency]
	private ISharedLogic _sharedLogic;

	private int bossCount;

	/// <summary>
	/// Boss missions ordered by key; a boss's position in this list is its item index in the scroll
	/// math.
	/// </summary>
	private List<KeyValuePair<string, MissionPresetDef>> bossMissions;

	/// <summary>
	/// Stays -1 when no boss key matches the mission id passed to Init.
	/// </summary>
	private int currentBossIndex = -1;
	private string _missionId;
	private string _regionId;

	public void Init(string missionId, string regionId, Action onStart)
	{
		ContainerHolder.Container.BuildUp(this);

		_onStart = onStart;
		_missionId = missionId;
		_regionId = regionId;

		bossMissions = _sharedLogic.Defs.missions
			.Where( m => m.Value.region == regionId && m.Value.type.ToLower() == "boss" )
			.OrderBy( m => m.Key )
			.ToList();

		int index = 0;

		GridLayoutGroup layout = _scrollRect.content.GetComponent<GridLayoutGroup>();
		// Half the viewport minus half a cell on each side lets the first and last items sit
		// centred.
		layout.padding.left = (int)( _scrollRect.GetComponent<RectTransform>().GetScaledWidth() / 2 - layout.cellSize.x / 2 );
		layout.padding.right = layout.padding.left;

		foreach (var mission in bossMissions)
		{
			GameObject _bossItemObject = Instantiate( _bossItem ) as GameObject;
			_bossItemObject.transform.SetParent( _container, false );

			_bossItemObject.GetComponent<BossItem>().Init( 
				Locale.TryGet( mission.Value.bossName ?? (mission.Key + " caption missing") ), 
				Locale.TryGet( mission.Value.bossDescription ?? (mission.Key + " description missing") ), 
				mission.Value.bossIcon );
			
			if (mission.Key == missionId)
			{
				currentBossIndex = index;
			}

			index++;

			// Only items before the current boss get 0.25 saturation, because currentBossIndex is
			// assigned before this check.
			if ( currentBossIndex == -1 ) 
			{
				_bossItemObject.GetComponent<Saturator>().SetSaturation( 0.25f );
			}
		}

		bossCount = bossMissions.Count();

		// With 5 bosses and the current at index 2, the position is 2 / 4 = 0.5; Max avoids
		// dividing by zero for a single boss.
		Vector2 scrollPos = new Vector2( 1f * currentBossIndex / Mathf.Max( bossCount - 1, 1 ), 0.5f );
		_scrollRect.normalizedPosition = scrollPos;
	}

	void OnDestroy()
	{
		_container.ClearChildren();
		ResourceStorage.Instance.UnLoadBundle( BOSS_ICONS_BUNDLE, false );
		Resources.UnloadUnusedAssets();
	}

	public void StartBattle()
	{
		_onStart();
	}

	// -1, so that the first Update also sets the button and lock text for the boss at index 0.
	private int currentItemIndex = -1;

	public void Update()
	{
		
		// With 5 bosses, x = 0.6 gives 2.4, which rounds to item 2.
		int itemIndex = (int)Mathf.Round( _scrollRect.normalizedPosition.x * ( bossCount - 1 ) );
		itemIndex = Mathf.Clamp( itemIndex, 0, bossCount - 1 );

		if (itemIndex != currentItemIndex)
		{
			currentItemIndex = itemIndex;
			_startButton.gameObject.SetActive( itemIndex == currentBossIndex );
			_lockerText.gameObject.SetActive( !( itemIndex == currentBossIndex ) );

			if (itemIndex > currentBossIndex) // lock
			{
				// A locked boss names the boss right before it as the one to defeat first.
				_lockerText.text = string.Format( Locale.TryGet( "kill_first" ), Locale.TryGet( bossMissions[itemIndex - 1].Value.bossName ?? bossMissions[itemIndex - 1].Key ) );
			}
			
			if (itemIndex < currentBossIndex)
			{
				_lockerText.text = Locale.TryGet( "boss_killed" );
			}
		}
		
		if (!dragging) 
		{
			// Snapping waits until a fling slows below 400 and then lerps toward the item's
			// normalized position.
			if (Mathf.Abs( _scrollRect.velocity.x ) < 400f) 
			{
				_scrollRect.normalizedPosition = new Vector2( 
					Mathf.Lerp( _scrollRect.normalizedPosition.x, 1f * currentItemIndex / Mathf.Max( bossCount - 1, 1 ), Time.deltaTime * 2.5f ), 
					0.5f );
			}
			
		}
	}

	private bool dragging;

	public void OnBeginDrag( BaseEventData e )
	{
		dragging = true;
	}

	public void OnEndDrag( BaseEventData e )
	{
		dragging = false;
	}

	#region IRestoreGUI implementation
	public void Restore( object[] restoreParams )
	{
		// Expects the three values from GetRestoreParams in the same order; anything else is
		// ignored.
		if ( restoreParams != null && restoreParams.Length == 3 )
		{
			Init( (string)restoreParams[0],  (string)restoreParams[1], (Action)restoreParams[2] );
		}
	}

	public object[] GetRestoreParams()
	{
		return new object[] { _missionId, _regionId, _onStart };
	}
	#endregion
}
