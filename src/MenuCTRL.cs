/*
 * Drives a sprite-based menu screen. Initialize picks one of three menu modes from the number of
 * cursor objects, sets up the item controllers and marks the starting item. The owner then calls
 * Call_MenuCursolCTRL each frame and acts on the code it returns. That method switches between
 * waiting states (items sliding, or a short repeat delay) and an input state, where decide, cancel
 * and stick input choose items, swap submenu groups, step an item's value or move a cursor. Sounds
 * go through Audio_PlaySE, keyed by seMode. Initialize must run before the other calls, because it
 * creates menuItemCTRL and stores the system and sound controllers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuCTRL : MonoBehaviour
{
	_SystemCTRL		_sysCTRL;

	public SpriteAnimeCTRL		screenBGAnime;
	public GameObject			targetOBJ;
	public GameObject			targetOBJ2;
	public NumberCTRL[]			menuNumberCTRL;
	public GameObject[]			cursolOBJ;
	public GameObject[]			menuItemOBJ;
	public GameObject[]			cursolPosOBJ;
	MenuItemCTRL[]				menuItemCTRL;

	SpriteRenderer		spriteRenderer;
	SoundPlayerCTRL		soundCTRL;

	/// <summary>
	/// Set by Initialize from the cursor count: 0 means item list with submenu groups (zero
	/// cursors, or any count other than 1 or 5), 1 means a single cursor object placed over items,
	/// and 2 means the five-object arrow selector.
	/// </summary>
	public int	menuMode;
	/// <summary>
	/// Selects a column of the Audio_PlaySE table; 0 or below mutes menu sounds, and Initialize and
	/// Set_Menu reset it to 1.
	/// </summary>
	public int	seMode;
	public int	cursolCount;
	public int	selectGroup;
	/// <summary>
	/// Item index chosen in menu mode 2, or -1 when nothing is chosen.
	/// </summary>
	public int	selected;
	public int	cursolPos;
	public int	cursolPosMAX;
	/// <summary>
	/// 0 waits for item animations to finish, 1000 counts down cursolWait, and any other value (set
	/// to 1) accepts input.
	/// </summary>
	public int	cursolMode;
	public int	cursolx;
	public int	cursoly;
	/// <summary>
	/// Countdown in the caller's timer units; 10 is stored after each cursor step, so holding the
	/// stick repeats only after that much time.
	/// </summary>
	public float	cursolWait;
	public float	cursolFlame;
	public int		itemCount;

	public int	flameCount;
	public float	flameTimer;
	public float	totalTimer;

	int	initFlag;
	/// <summary>
	/// Pad index passed to the system controller's button and stick queries; Initialize resets it
	/// to 0.
	/// </summary>
	int	padSelect;

	public void Set_PadSelecter( int index )
	{
		padSelect = index;
	}

	/// <summary>
	/// Ignores an index at or past the array end and empty slots, so callers can address number
	/// displays the screen lacks.
	/// </summary>
	public void Set_MenuNumber( int index, int number )
	{
		int	maxCount = menuNumberCTRL.Length;

		if( maxCount <= index )
		{
			return;
		}

		if( menuNumberCTRL[ index ] == null )
		{
			return;
		}

		menuNumberCTRL[ index ].set_Number( number );
	}

	/// <summary>
	/// Uses _sysCTRL, so it only works after Initialize has stored it; Initialize calls it in that
	/// order.
	/// </summary>
	public void Reset_MenuNumber()
	{
		int	maxCount;

		maxCount = menuNumberCTRL.Length;

		if( maxCount <= 0 )
		{
			return;
		}

		for( int i=0; i<maxCount; i++ )
		{
			if( menuNumberCTRL[ i ] == null )
			{
				continue;
			}

			menuNumberCTRL[ i ].Initialize( _sysCTRL, 0, 0 );
			menuNumberCTRL[ i ].set_Number( 0 );
		}
	}

	/// <summary>
	/// These wrappers index menuItemCTRL directly, so they need Initialize to have run and a
	/// non-null item at that index.
	/// </summary>
	public void Set_MenuCursolInfomationCount( int index, int data )
	{
		menuItemCTRL[ index ].Set_InfomationCount( data );
	}

	public int Get_MenuCursolInfomationWork( int index )
	{
		return	menuItemCTRL[ index ].Get_InfomationWork();
	}

	public void Set_MenuCursolInfomationWork( int index, int data )
	{
		menuItemCTRL[ index ].Set_InfomationWork( data, 0 );
	}

	public void Set_MenuCursolInfomationWork( int index, int data, int select )
	{
		menuItemCTRL[ index ].Set_InfomationWork( data, select );
	}

	public void Set_MenuItemActive( int index, bool data )
	{
		menuItemCTRL[ index ].Set_Active( data );
	}

	public void Set_MenuItemSubMenuGroup( int index, int data )
	{
		menuItemCTRL[ index ].Set_SubMenuGroup( data );
	}

	public void Set_MenuCursolPos( int index )
	{
		cursolPos = index;
	}

	public void Set_MenuCursolPosMAX( int data )
	{
		cursolPosMAX = data;
	}

	public int Get_MenuCursolPos()
	{
		return	cursolPos;
	}

	public int Get_MenuSelected()
	{
		return	selected;
	}

	public void Set_SEMode( int data )
	{
		seMode = data;
	}

	public void Audio_PlaySE( int timing )
	{
		Audio_PlaySE( timing, 0 );
	}

	/// <summary>
	/// The timing codes are 0 for cursor move, 1 for select, 2 for cancel and 3 for group change.
	/// Each seMode from 1 to 6 maps a timing to a sound number. An seMode above 6, or a select in
	/// seMode 1 or 4, plays nothing.
	/// </summary>
	public void Audio_PlaySE( int timing, int data )
	{
		if( seMode <= 0 )
		{
			return;
		}

		if( timing == 0 )	// Cursol Move
		{
			if( seMode == 1 )
			{
				soundCTRL.Audio_PlaySE( 8 );
			}

			if( seMode == 2 )
			{
				soundCTRL.Audio_PlaySE( 41 );
			}

			if( seMode == 3 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 4 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 5 )
			{
				soundCTRL.Audio_PlaySE( 47 );
			}

			if( seMode == 6 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}
		}
		
		if( timing == 1 )	// Cursol Select
		{
			if( seMode == 1 )
			{
			}

			if( seMode == 2 )
			{
				soundCTRL.Audio_PlaySE( 42 );
			}

			if( seMode == 3 )
			{
				soundCTRL.Audio_PlaySE( 4 );
			}

			if( seMode == 4 )
			{
			}
			
			if( seMode == 5 )
			{
				soundCTRL.Audio_PlaySE( 48 );
			}

			if( seMode == 6 )
			{
				soundCTRL.Audio_PlaySE( 4 );
			}
		}

		if( timing == 2 )	// Cancel
		{
			if( seMode == 1 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}

			if( seMode == 2 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}

			if( seMode == 3 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}

			if( seMode == 4 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}
			
			if( seMode == 5 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}

			if( seMode == 6 )
			{
				soundCTRL.Audio_PlaySE( 5 );
			}
		}

		if( timing == 3 )	// Cursol Group Change
		{
			if( seMode == 1 )
			{
				soundCTRL.Audio_PlaySE( 10 );
			}

			if( seMode == 2 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 3 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 4 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 5 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}

			if( seMode == 6 )
			{
				soundCTRL.Audio_PlaySE( 3 );
			}
		}
	}

	public void Set_Active( bool data )
	{
		gameObject.SetActive( data );
	}

	/// <summary>
	/// Returns targetOBJ2; targetOBJ is the object whose SpriteRenderer gets its sprite swapped.
	/// </summary>
	public GameObject Get_TargetObject()
	{
		return	targetOBJ2;
	}

	public void Play_BGAnime( int num )
	{
		if( screenBGAnime == null )
		{
			return;
		}

		screenBGAnime.Play_SpriteAnime( num );
	}

	public void Stop_BGAnime()
	{
		if( screenBGAnime == null )
		{
			return;
		}

		screenBGAnime.Stop_SpriteAnime();
	}

	/// <summary>
	/// Returns 0 when nothing happened and 2 when the cursor moved or a value changed. A cancel
	/// returns -1, a decide in mode 1 or 2 returns 1, and a decide in mode 0 returns the item's
	/// number. flag 0 ignores the buttons but still reads the stick.
	/// </summary>
	public int Call_MenuCursolCTRL( float timer, int flag )
	{
		int	action = 0;

		int	i = 0;
		int	hitFlag = 0;
		int	decideFlag = 0;
		int	cancelFlag = 0;

		if( ( cursolMode == 0 )
		 || ( cursolMode == 1000 ) )
		{
			// Sums the results of every item's processing; a nonzero sum is read as some item
			// still moving, which keeps input blocked.
			if( cursolMode == 0 )
			{
				for( i=0; i<itemCount; i++ )
				{
					if( menuItemCTRL[i] == null )
					{
						continue;
					}

					hitFlag += menuItemCTRL[i].Call_MenuItemProcess( timer );
				}
			}

			if( cursolMode == 1000 )
			{
				cursolWait -= timer;

				if( cursolWait > 0 )
				{
					hitFlag = 1;
				}
			}

			if( hitFlag == 0 )
			{
				cursolMode = 1;
			}
		}
		else
		{
			if( flag != 0 )
			{
				// Decide is checked before cancel, so when both buttons are down the decide branch
				// wins.
				decideFlag = _sysCTRL.Get_Button( padSelect, 2 );
				cancelFlag = _sysCTRL.Get_Button( padSelect, 1 );
			}

			if( ( decideFlag == 1 ) || ( cancelFlag == 1 ) )
			{
				if( decideFlag == 1 )
				{
					switch( menuMode )
					{
					case 0:
						{
							int	groupIndex;
							int	groupNew;

							// An item opens a submenu when its submenu flag is 0 or more and names
							// a group other than its own.
							groupIndex = menuItemCTRL[ cursolPos ].Get_SubMenuFlag();
							groupNew   = menuItemCTRL[ cursolPos ].Get_SubMenuGroup();

							if( ( groupIndex >= 0 )
							 && ( groupIndex != groupNew ) )
							{
								hitFlag = -1;

								// Slides in every item of the target group and slides out the
								// current group. The lowest-index item of the new group becomes
								// the selected cursor item.
								for( i=0; i<itemCount; i++ )
								{
									if( menuItemCTRL[i] == null )
									{
										continue;
									}

									if( menuItemCTRL[i].Get_SubMenuGroup() == groupIndex )
									{
										menuItemCTRL[i].Set_MenuItemMove( 1, 16.0f, 0 );
										if( hitFlag == -1 )
										{
											hitFlag = i;
											menuItemCTRL[i].Set_MenuItemSelected();
										}
										else
										{
											menuItemCTRL[i].Set_MenuItemDeSelected();
										}
									}
									else
									if( menuItemCTRL[i].Get_SubMenuGroup() == groupNew )
									{
										menuItemCTRL[i].Set_MenuItemMove( 2, 16.0f, 0 );
									}
								}

								Audio_PlaySE( 3, groupIndex );

								cursolPos = hitFlag;

								// Returning to mode 0 blocks input until the slide animations
								// report done; action stays 0 for the group change.
								cursolMode = 0;
							}
							else
							{
								action = menuItemCTRL[cursolPos].Get_ItemNumber();

								Audio_PlaySE( 1 );
							}
						}
						break;

					case 1:
						{
							action = 1;

							Audio_PlaySE( 1 );
						}
						break;

					case 2:
						{
							// Deciding again on the chosen slot clears the choice. Item 4 acts as
							// the mark showing whether the current slot is the chosen one.
							if( selected == cursolPos )
							{
								if( menuItemCTRL[4] != null )
								{
									menuItemCTRL[ 4 ].Set_MenuItemDeSelected();
								}
								selected = -1;
							}
							else
							{
								if( menuItemCTRL[4] != null )
								{
									menuItemCTRL[ 4 ].Set_MenuItemSelected();
								}
								selected = cursolPos;
							}

							action = 1;

							Audio_PlaySE( 1 );
						}
						break;
					}
				}
				else
				{
					if( menuMode == 2 )
					{
						action = -1;

						Audio_PlaySE( 2 );
					}
					else
					{
						int	groupIndex;

						// Group 0 is treated as the top level, so a cancel there leaves the menu
						// with -1.
						groupIndex = menuItemCTRL[ cursolPos ].Get_SubMenuGroup();

						if( groupIndex == 0 )
						{
							action = -1;

							Audio_PlaySE( 2 );
						}
						else
						{
							int	groupNew;

							hitFlag = -1;

							// Finds the first item whose submenu flag names the current group, the
							// item that opens this group. The cursor returns to it and its own
							// group slides back in.
							for( i=0; i<itemCount; i++ )
							{
								if( ( menuItemCTRL[i] == null )
								 || ( menuItemCTRL[i].Get_SubMenuFlag() != groupIndex ) )
								{
									continue;
								}

								hitFlag = i;
								break;
							}

							if( hitFlag >= 0 )
							{
								cursolPos = hitFlag;
								
								groupNew = menuItemCTRL[ hitFlag ].Get_SubMenuGroup();

								for( i=0; i<itemCount; i++ )
								{
									if( menuItemCTRL[i] == null )
									{
										continue;
									}

									hitFlag = menuItemCTRL[i].Get_SubMenuGroup();

									if( hitFlag == groupNew )
									{
										menuItemCTRL[i].Set_MenuItemMove( 1, 16.0f, 0 );
										if( i == cursolPos )
										{
											menuItemCTRL[i].Set_MenuItemSelected();
										}
										else
										{
											menuItemCTRL[i].Set_MenuItemDeSelected();
										}
									}
									else
									if( hitFlag == groupIndex )
									{
										menuItemCTRL[i].Set_MenuItemMove( 2, 16.0f, 0 );
									}
								}

								Audio_PlaySE( 2 );

								cursolMode = 0;
							}
							else
							{
								action = -1;

								Audio_PlaySE( 2 );
							}
						}
					}
				}
			}
			else
			{
				int	moveFlag = -1;

				// Stick bits 1, 2, 4 and 8 map to directions 0 to 3; when several bits are set,
				// the later check overwrites the earlier one.
				hitFlag = _sysCTRL.Get_DigitalStick( padSelect );

				{
					if( menuMode == 2 )
					{
						if( ( hitFlag & 1 ) != 0 )
						{
							moveFlag = 1;
						}

						if( ( hitFlag & 2 ) != 0 )
						{
							moveFlag = 2;
						}

						if( ( hitFlag & 4 ) != 0 )
						{
							moveFlag = 3;
						}

						if( ( hitFlag & 8 ) != 0 )
						{
							moveFlag = 4;
						}
					}
					else
					{
						i = cursolPos;

						if( ( hitFlag & 1 ) != 0 )
						{
							// In modes 0 and 1 each item supplies its neighbour index per
							// direction. A value of -2 to -5 steps the item's value instead, and
							// -1 means no move.
							moveFlag = menuItemCTRL[i].Get_CursolMove( 0 );
						}

						if( ( hitFlag & 2 ) != 0 )
						{
							moveFlag = menuItemCTRL[i].Get_CursolMove( 1 );
						}

						if( ( hitFlag & 4 ) != 0 )
						{
							moveFlag = menuItemCTRL[i].Get_CursolMove( 2 );
						}

						if( ( hitFlag & 8 ) != 0 )
						{
							moveFlag = menuItemCTRL[i].Get_CursolMove( 3 );
						}
					}

					if( moveFlag <= -1 )
					{
						// -2 and -3 step the value down or up and stop at the ends; -4 and -5
						// wrap. Example with infoMAX 3 and info 0: -4 gives -1, which wraps to 2;
						// -2 gives -1, which is out of range and changes nothing.
						if( ( moveFlag == -2 )
						 || ( moveFlag == -3 )
						 || ( moveFlag == -4 )
						 || ( moveFlag == -5 ) )
						{
							int	info, infoMAX;

							info    = menuItemCTRL[ i ].Get_InfomationWork();
							infoMAX = menuItemCTRL[ i ].Get_InfomationCount();

							if( ( moveFlag == -2 )
							 || ( moveFlag == -4 ) )
							{
								info --;
							}

							if( ( moveFlag == -3 )
							 || ( moveFlag == -5 ) )
							{
								info ++;
							}

							if( ( moveFlag == -4 )
							 || ( moveFlag == -5 ) )
							{
								if( info <= -1 )
								{
									info = infoMAX - 1;
								}

								if( info >= infoMAX )
								{
									info = 0;
								}
							}

							if( ( info >= 0 ) && ( info < infoMAX ) )
							{
								menuItemCTRL[ i ].Set_InfomationWork( info );

								Audio_PlaySE( 0 );

								action = 2;
								cursolWait = 10.0f;
								cursolMode = 1000;
							}
						}
					}
					else
					{
						switch( menuMode )
						{
						case 0:
							{
								// When the neighbour is inactive, the same direction is followed
								// once more from that neighbour. If that gives a negative index
								// the move is dropped, and the second item's active state is not
								// checked.
								if( menuItemCTRL[moveFlag].Get_Active() == false )
								{
									if( ( hitFlag & 1 ) != 0 )
									{
										moveFlag = menuItemCTRL[moveFlag].Get_CursolMove( 0 );
									}

									if( ( hitFlag & 2 ) != 0 )
									{
										moveFlag = menuItemCTRL[moveFlag].Get_CursolMove( 1 );
									}

									if( ( hitFlag & 4 ) != 0 )
									{
										moveFlag = menuItemCTRL[moveFlag].Get_CursolMove( 2 );
									}

									if( ( hitFlag & 8 ) != 0 )
									{
										moveFlag = menuItemCTRL[moveFlag].Get_CursolMove( 3 );
									}

									if( moveFlag <= -1 )
									{
										break;
									}
								}

								menuItemCTRL[i].Set_MenuItemDeSelected();

								menuItemCTRL[moveFlag].Set_MenuItemSelected();

								if( spriteRenderer != null )
								{
									// Loads a sprite from Resources under menulist/, using the
									// name built from the current sprite with the new cursor index
									// appended, so a sprite must exist for each index.
									spriteRenderer.sprite = Resources.Load<Sprite>( "menulist/" + _sysCTRL.Make_MultipleSpriteName( spriteRenderer.sprite ) + moveFlag );
								}

								Audio_PlaySE( 0 );

								cursolPos = moveFlag;
								cursolWait = 10.0f;
								cursolMode = 1000;
							}
							break;

						case 1:
							{
								// Mode 1 names the sprite by the item's number rather than its
								// index, and moves the single cursor object onto the item.
								i = menuItemCTRL[ moveFlag ].Get_ItemNumber();

								cursolOBJ[ 0 ].transform.localPosition = menuItemCTRL[ moveFlag ].transform.localPosition;

								if( spriteRenderer != null )
								{
									spriteRenderer.sprite = Resources.Load<Sprite>( "menulist/" + _sysCTRL.Make_MultipleSpriteName( spriteRenderer.sprite ) + i );
								}

								Audio_PlaySE( 0 );

								action = 2;

								cursolPos = moveFlag;
								cursolWait = 10.0f;
								cursolMode = 1000;
							}
							break;

						case 2:
							// Items 0 to 3 are the arrow parts animated on a press. Directions 1
							// and 3 step cursolPos down and 2 and 4 step it up, wrapping within
							// cursolPosMAX; with cursolPosMAX 5, stepping up from 4 gives 0.
							hitFlag = 0;
							if( ( moveFlag == 1 ) && ( menuItemCTRL[0] != null ) )
							{
								menuItemCTRL[0].Set_MenuItemMove( 2, 4.0f, 1 );
								cursolPos -= 1;
								if( cursolPos <= -1 )
								{
									cursolPos = cursolPosMAX - 1;
								}

								hitFlag ++;
							}

							if( ( moveFlag == 2 ) && ( menuItemCTRL[1] != null ) )
							{
								menuItemCTRL[1].Set_MenuItemMove( 2, 4.0f, 1 );
								cursolPos += 1;
								if( cursolPos >= cursolPosMAX )
								{
									cursolPos = 0;
								}

								hitFlag ++;
							}

							if( ( moveFlag == 3 ) && ( menuItemCTRL[2] != null ) )
							{
								menuItemCTRL[2].Set_MenuItemMove( 2, 4.0f, 1 );
								cursolPos -= 1;
								if( cursolPos <= -1 )
								{
									cursolPos = cursolPosMAX - 1;
								}
								
								hitFlag ++;
							}

							if( ( moveFlag == 4 ) && ( menuItemCTRL[3] != null ) )
							{
								menuItemCTRL[3].Set_MenuItemMove( 2, 4.0f, 1 );
								cursolPos += 1;
								if( cursolPos >= cursolPosMAX )
								{
									cursolPos = 0;
								}

								hitFlag ++;
							}

							if( hitFlag != 0 )
							{
								action = 2;

								if( menuItemCTRL[4] != null )
								{
									if( selected == cursolPos )
									{
										menuItemCTRL[ 4 ].Set_MenuItemSelected();
									}
									else
									{
										menuItemCTRL[ 4 ].Set_MenuItemDeSelected();
									}
								}

								Audio_PlaySE( 0 );

								// Mode 0 here waits for the arrow animation instead of using the
								// timed repeat delay.
								cursolMode = 0;
							}
							break;
						}
					}
				}
			}
		}

		return	action;
	}

	/// <summary>
	/// Does nothing outside menu mode 0. It snaps every item to position 2, then slides in the
	/// items of the given group with the cursor item selected, and deselects and resets the rest.
	/// </summary>
	public void Set_Menu( int group, int select )
	{
		int	i;
		int	hitFlag;

		if( menuMode != 0 )
		{
			return;
		}

		selectGroup = group;
		selected = -1;

		seMode = 1;

		cursolPos = select;
		
		cursolMode = 0;
		cursolx    = 0;
		cursoly    = 0;
		cursolWait = 0;
		cursolFlame = 0;

		for( i=0; i<itemCount; i++ )
		{
			if( menuItemCTRL[i] == null )
			{
				continue;
			}

			hitFlag = menuItemCTRL[i].Get_SubMenuGroup();

			menuItemCTRL[i].Set_MenuItemPosition( 2 );

			if( hitFlag == selectGroup )
			{
				menuItemCTRL[i].Set_MenuItemMove( 1, 16.0f, 0 );

				if( i == cursolPos )
				{
					menuItemCTRL[i].Set_MenuItemSelected();
				}
				else
				{
					menuItemCTRL[i].Set_MenuItemDeSelected();
				}
			}
			else
			{
				menuItemCTRL[i].Set_MenuItemDeSelected();
				menuItemCTRL[i].Set_MenuItemMoveReset();
			}
		}
	}

	public void Initialize( _SystemCTRL _sys, SoundPlayerCTRL sound, int group, int select )
	{
		int	i;

		_sysCTRL = _sys;
		soundCTRL = sound;

		// Sets menuMode to 1 for exactly one cursor object and to 2 for exactly five; every other
		// count leaves it at 0.
		Play_BGAnime( 0 );

		cursolCount = cursolOBJ.Length;

		menuMode = 0;

		if( cursolCount == 0 )
		{
			menuMode = 0;
		}

		if( cursolCount == 1 )
		{
			menuMode = 1;
		}

		if( cursolCount == 5 )
		{
			menuMode = 2;
		}

		selectGroup = group;
		selected = -1;

		seMode = 1;

		cursolPos = select;

		cursolMode = 0;
		cursolx    = 0;
		cursoly    = 0;
		cursolWait = 0;
		cursolFlame = 0;

		itemCount = menuItemOBJ.Length;
		menuItemCTRL = new MenuItemCTRL[ itemCount ];

		for( i=0; i<itemCount; i++ )
		{
			if( menuItemOBJ[i] != null )
			{
				// An object without a MenuItemCTRL would make the next call fail, so each assigned
				// item object needs that component.
				menuItemCTRL[i] = menuItemOBJ[i].GetComponent<MenuItemCTRL>();
				menuItemCTRL[i].Initialize( selectGroup );
			}
			else
			{
				menuItemCTRL[i] = null;
			}

			if( menuItemCTRL[i] == null )
			{
				continue;
			}

			if( menuMode == 0 )
			{
				if( i == select )
				{
					menuItemCTRL[i].Set_MenuItemSelected();
				}
				else
				{
					menuItemCTRL[i].Set_MenuItemDeSelected();
				}
			}
			else
			if( menuMode == 1 )
			{
				if( i == select )
				{
					// In mode 1 only the starting item places the cursor object; no item is marked
					// selected.
					cursolOBJ[ 0 ].transform.localPosition = menuItemCTRL[ i ].transform.localPosition;
				}
			}
		}

		if( targetOBJ != null )
		{
			spriteRenderer = targetOBJ.GetComponent<SpriteRenderer>();
		}
		else
		{
			spriteRenderer = null;
		}

		Reset_MenuNumber();

		Set_PadSelecter( 0 );

		flameCount = 0;
		flameTimer = 0;
		totalTimer = 0;

		initFlag = 1;
	}

	void Awake()
	{
	}

    // Start is called before the first frame update
    void Start()
    {
		if( initFlag == 0 )
		{
		}
    }

    // Update is called once per frame
    void Update()
    {
		// Accumulates frame time and a frame counter; flameTimer is cleared every frame.
		totalTimer += Time.deltaTime;
		flameCount ++;
		flameTimer = 0;
    }
}
