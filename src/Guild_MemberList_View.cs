/*
 * Shows the current guild's members as a scrolling list, with a footer and a title-bar button for
 * picking the sort order. The chosen sort order is kept in Game.runtimeData, and the scroll offset
 * is kept in a static field, so both survive leaving and re-entering the view. _RenewAdapter sorts
 * the members, rebuilds the adapter and rebuilds the uid-to-offset map that the footer's
 * jump-to-my-row button reads. Tapping a row builds an option menu from the viewer's permissions
 * and the member's role. Each option opens a confirm dialog, then makes a Game or GuildSystem
 * call. Its completion callback usually returns to this view, and its back callback reopens the
 * same menu through OnItemTapped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ResourcesManager;
using SoftEngine;
using SoftEngine.Extension;
using TOS;

public class Guild_MemberList_View : ListView
{
	/// <summary>
	/// Set up again, with the current sort type and filtered members, on every entry and every list
	/// refresh.
	/// </summary>
	public Guild_RankingList_FooterPanel	footerPanel;

	private MenuTitleBarSize				_size;
	/// <summary>
	/// Read from config on every access; it caps how many committee uids _PromoteToCommittee
	/// allows.
	/// </summary>
	private int								_maxSubLeader { get { return Core.Config.GuildSetting.maximumSubLeader; } }

	/// <summary>
	/// The order here is the order of the sort menu, and the first entry is the fallback used by
	/// _sortType.
	/// </summary>
	private List<SortType>					_availableSortType	= new List<SortType>() { SortType.LAST_ONLINE, SortType.DONATE_COIN, SortType.GUILD_EVENT_POINT, SortType.GUILD_WAR_COMPLETED, SortType.ATTRIBUTE, };
	/// <summary>
	/// Stored in shared runtime data rather than on the view. The getter returns LAST_ONLINE
	/// whenever the stored value is not one of the types in _availableSortType.
	/// </summary>
	private SortType						_sortType
	{
		get
		{
			var sortType = Game.runtimeData.currentSortingType.guildMemberList;
			return _availableSortType.Contains(sortType) ? sortType : _availableSortType[0];
		}
		set
		{ Game.runtimeData.currentSortingType.guildMemberList = value; }
	}

	/// <summary>
	/// Static, so the last scroll offset reported by ListPrefab is reused as the starting offset
	/// the next time any instance enters.
	/// </summary>
	static float							_storedPosition							= 0;

	/// <summary>
	/// Maps member uid to scroll offset; it is replaced, not cleared, by each _RenewAdapter call.
	/// </summary>
	public Dictionary<int, float>			itemPositionMap							= new Dictionary<int, float>();
	
	/// <summary>
	/// Starts at DateTime's default value, so the first jump request always passes the time check.
	/// </summary>
	private DateTime						nextResponseTime						= new DateTime();
	private ListViewAdapter					adapter									= new ListViewAdapter();

	public override void Setup(View.ViewData data = null)
	{
		base.Setup(data);
		_titleName = Locale.t("LABEL_189");
	}

	public override void SetupTitleBar()
	{
		base.SetupTitleBar();

		// The sort options are rebuilt each time the title bar is set up. The prompt's confirm
		// callback rebuilds the adapter and then refreshes the list.
		SortingOptions.Setup(_CreateSortingOptions());
		titleBar.EnableButton(Common.GetSortingTypeName(_sortType), MenuTitleBar.ButtonType.LIST, 
			() => SortingOptions.Prompt(
				false,
				() =>
				{
					_RenewAdapter();
					_RefreshList();
				},
				() => { },
				FilterObject.Type.CARD), 0);
	}

	void _OnGoToMyRank()
	{
		// Ignores presses until the previous scroll animation has had time to finish. It also does
		// nothing when the user's uid is not in the map, that is, when the user is not among the
		// filtered members.
		if (DateTime.UtcNow > nextResponseTime
		    && itemPositionMap.ContainsKey(Game.runtimeData.user.uid))
		{
			AudioController.sfx.Play(SfxId.MENUOPTION_CLICK);
			var duration = this.listPrefab.GoToPosition(
				this.itemPositionMap[Game.runtimeData.user.uid], 
				() => { });
			// The value returned by GoToPosition is used as a number of seconds to block further
			// presses.
			nextResponseTime = DateTime.UtcNow.AddSeconds(duration);
		}
	}

	public override bool ShouldEnterScene()
	{
		// An empty member list shows a failure dialog that sends the user to the guild main view,
		// and entry is refused.
		if (Game.runtimeData.user.guild.members.Count <= 0)
		{
			PresetDialog.Show.Action_Fail(() => ViewController.SwitchView(ViewIndex.GUILD_MAIN));
			return false;
		}

		// The adapter must be built before the list is created and set up, because
		// listPrefab.Setup consumes it. _ResetScrollingPage also needs listPrefab to exist
		// already.
		_RenewAdapter();
		footerPanel.Setup(_sortType, Game.GetFilteredGuildMember(), _OnGoToMyRank);
		listPrefab = ListPrefab.Create(this.transform,
		                               (position) => { _storedPosition = position; });
		
		_ResetScrollingPage();
		listPrefab.Setup(
			adapter,
			PrefabLoader.ID.ScrollMenuOptionGuildMember_Prefab,
			_storedPosition,
			false,
			ScrollAlign.LEFT,
			35f);


		this._size		= PrefabLoader.Load<MenuTitleBarSize>(PrefabLoader.ID.MenuTitleBarSize_Prefab, titleBar.transform, new Vector3(-250f, -85f, -30f));
		// The label reads "count / max", built from the member count and the guild's maxMember.
		this._size.Setup(Game.runtimeData.user.guild.members.Count + " / " + Game.runtimeData.user.guild.maxMember, "friendslot", false);

		return base.ShouldEnterScene();
	}

	public override void OnEnterDidFinish()
	{
		Game.runtimeData.hasEnteredGuildMembersView = true;
		base.OnEnterDidFinish();
	}

	public override void BackPressed ()
	{
		ViewController.SwitchView(ViewIndex.GUILD_MAIN);
		AudioController.sfx.Play(TOS.SfxId.BACK_PRESS);
		base.BackPressed ();
	}

	public override void OnItemTapped(object data, ScrollMenuOption listOption)
	{
		AudioController.sfx.Play(TOS.SfxId.MENUOPTION_CLICK);
		// The member options are collected in order. Every state-changing action gets two
		// callbacks: one that switches back to this view, and one that re-runs OnItemTapped with
		// the same row to reopen this menu.
		Helper guildMember = data as Helper;
		var optionDatas = new List<CardOptions_View.Option>();
		// The first option is always added; it pops up the member's helper card.
		optionDatas.Add(new CardOptions_View.Option(Locale.t("MENU_40"),
		                                             () => CardViewController.PopUp(guildMember.helperCard, CardOptions_View.cardIcon, () => { }, null), false));
		
		// The friend-request option appears only for members who are neither friends nor the
		// viewer.
		if (!guildMember.isFriend && !guildMember.isSelf)
			optionDatas.Add(new CardOptions_View.Option(Locale.t("DIALOG_50"),
			                                            () => _SendFriendRequest(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption))));
		
		// Kicking needs the viewer's kickMember permission, and the target must not be the viewer,
		// the leader or a committee member. A founder who passes these checks gets an info dialog
		// instead of a kick.
		if (Game.runtimeData.user.guildPermission.kickMember && Game.runtimeData.user.uid != guildMember.uid && !guildMember.isGuildLeader && !guildMember.isGuildCommittee)
			optionDatas.Add(new CardOptions_View.Option(Locale.t("LABEL_203"),
			                                            () =>
			{
				if (guildMember.isGuildFounder)
				{
					var dialogBuilder = new DialogBuilder();
					dialogBuilder.SetTitle(Locale.t("LABEL_822"));
					dialogBuilder.AddButton(Locale.t("LABEL_OK"));
					dialogBuilder.Show();
				}
				else
				{
					_kickMember(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption));
				}
			}));
		
		// Needs setAccessLevel permission and a target other than the viewer. A non-committee
		// member is offered promotion, and a committee member is offered demotion.
		if (Game.runtimeData.user.guildPermission.setAccessLevel && guildMember.uid != Game.runtimeData.user.uid)
		{
			if (!guildMember.isGuildCommittee)
				optionDatas.Add(new CardOptions_View.Option(Locale.t("LABEL_210"),
				                                            () => _PromoteToCommittee(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption))));
			else if (guildMember.isGuildCommittee)
				optionDatas.Add(new CardOptions_View.Option(Locale.t("LABEL_410"),
				                                            () => _DemoteFromCommittee(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption))));
		}
		
		
		// Only the leader sees this option, and only on committee members. It is _RevokeRights if
		// the member currently has kickMember permission, otherwise _ReleaseRights.
		if (Game.runtimeData.user.isGuildLeader && guildMember.isGuildCommittee)
		{
			if (guildMember.guildPermission.kickMember)
				optionDatas.Add(new CardOptions_View.Option(Locale.t("MENU_198"),
				                                            () => _RevokeRights(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption))));
			else
				optionDatas.Add(new CardOptions_View.Option(Locale.t("MENU_197"),
				                                            () => _ReleaseRights(guildMember, () => ViewController.SwitchView(viewIdentifier), () => OnItemTapped(data, listOption))));
		}
		
		if (guildMember.haveAchievement)
		{
			optionDatas.Add(new CardOptions_View.Option(
				Locale.t("MENU_66"),
				() =>
				{
					var viewData = new View.ViewData();
					viewData.setParamObject("user", guildMember);
					SoftEngine.ViewController.SwitchView(ViewIndex.ACHIEVEMENT_VIEW, viewData);
				}));
		}
		
		// The options for the viewer's own row open the helper card or rune selection views,
		// carrying the current helper card and rune. backViewIndex brings the user back to this
		// list. Each option is hidden while its own view is current, and the rune option is also
		// hidden in tutorial mode.
		if (guildMember.isSelf)
		{
			if (SoftEngine.ViewController.currentViewIndex != ViewIndex.INVENTORY_HELPERSELECTION)
			{
				optionDatas.Add(new CardOptions_View.Option(Locale.t("LABEL_823"),
				                                            () =>
				{
					var viewData = new View.ViewData();
					viewData.setParamObject(Inventory_HelperSelection_View.OVERRIDEHELPERCARD, guildMember.helperCard);
					viewData.setParamObject(Runes_HelperSelection_View.OVERRIDEHELPERRUNE, guildMember.helperRune);
					viewData.backViewIndex	= ViewIndex.GUILD_MEMBER_LIST;
					SoftEngine.ViewController.SwitchView(ViewIndex.INVENTORY_HELPERSELECTION, viewData);
				}));
			} 
			if (!Game.tutorialMode && SoftEngine.ViewController.currentViewIndex != ViewIndex.RUNES_HELPERSELECTION)
			{
				optionDatas.Add(new CardOptions_View.Option(Locale.t("LABEL_825"),
				                                            () =>
				{
					var viewData = new View.ViewData();
					viewData.setParamObject(Inventory_HelperSelection_View.OVERRIDEHELPERCARD, guildMember.helperCard);
					viewData.setParamObject(Runes_HelperSelection_View.OVERRIDEHELPERRUNE, guildMember.helperRune);
					viewData.backViewIndex	= ViewIndex.GUILD_MEMBER_LIST;
					SoftEngine.ViewController.SwitchView(ViewIndex.RUNES_HELPERSELECTION, viewData);
				}));
			}
		}
		CardOptions_View.PromptHelperInfo(guildMember, optionDatas);
	}
	
	void _ResetScrollingPage()
	{
		// Fixed layout values; RefreshScrollArea applies the new rectangles to the list.
		footerPanel.MoveToY(-825);
		listPrefab.scrollAreaRect = new Rect(0, 260, 640f, 540f);
		listPrefab.canvasAreaRect = new Rect(0, 100, 640f, 780f);
		listPrefab.RefreshScrollArea();
	}
	/// <summary>
	/// OK calls ReleaseRights. Success shows a message and then runs onComplete, while failure runs
	/// onBack. Cancel passes null and only closes the dialog.
	/// </summary>
	void _ReleaseRights(Helper helper, Action onComplete, Action onBack)
	{
		var dialogBuilder = new DialogBuilder();
		dialogBuilder.SetMessage(Locale.t("DIALOG_446", "@name", helper.name));
		dialogBuilder.AddButton(Locale.t("LABEL_OK"), () =>
		                        {
			Game.GuildSystem.ReleaseRights(helper.uid,
			                               () =>
			{
				PresetDialog.Basic.MessageOK(Locale.t("DIALOG_448", "@name", helper.name), onComplete).Show();
			},
			                               ()=> { onBack(); });
		});
		dialogBuilder.AddButton(Locale.t("LABEL_CANCEL"), null);
		dialogBuilder.Show();
	}
	
	/// <summary>
	/// Same shape as _ReleaseRights, but with RevokeRights and its own messages.
	/// </summary>
	void _RevokeRights(Helper helper, Action onComplete, Action onBack)
	{
		var dialogBuilder = new DialogBuilder();
		dialogBuilder.SetMessage(Locale.t("DIALOG_447", "@name", helper.name));
		dialogBuilder.AddButton(Locale.t("LABEL_OK"), () =>
		                        {
			Game.GuildSystem.RevokeRights(helper.uid,
			                              () =>
			{
				PresetDialog.Basic.MessageOK(Locale.t("DIALOG_449", "@name", helper.name), onComplete).Show();
			},
			                              ()=> { onBack(); });
		});
		dialogBuilder.AddButton(Locale.t("LABEL_CANCEL"), null);
		dialogBuilder.Show();
	}
	
	void _PromoteToCommittee(Helper helper, Action onComplete, Action onBack)
	{
		// There are three outcomes: the member's level is below the guild creation requirement,
		// the committee has room, or the committee is full. For example, with a maximum of 2 and
		// two committee uids, the third branch shows the limit and goes back.
		if (helper.level < Core.Config.GuildSetting.CreateRequirement.level)
		{
			PresetDialog.Basic.MessageOK(
				Locale.t("LABEL_484", "@level", Core.Config.GuildSetting.CreateRequirement.level),
				() => onBack())
				.Show();
		}
		else if (Game.runtimeData.user.guild.committeeUids.Count < _maxSubLeader)
		{
			// A row prefab initialized with the member is passed to the confirm dialog as a
			// preview of that member.
			var option		= PrefabLoader.Load<ScrollMenuOptionGuildMember>(PrefabLoader.ID.ScrollMenuOptionGuildMember_Prefab);
			option.Init(helper);

			PresetDialog.Show.Guild_Double_Confirm_Promote_Committee_Punishment(helper,
			                                                                    option.gameObject,
			() =>
			{
				// The access-level change runs inside a view switch. On success it posts a chat
				// share first, and shows the result message only after the share completes. No
				// failure callback is passed to SetAccessLevel.
				ViewController.SwitchView(() =>
				{
					Game.GuildSystem.SetAccessLevel(helper.uid, Guild.AccessLevel.SUB_LEADER,
					                                () =>
					{
						var socialSharing = new SocialSharing (ChatManager.MessageType.A_PRESIDENT_ASSIGN, helper.name);
						socialSharing.Share (
							() =>
							{
								PresetDialog.Basic.MessageOK(Locale.t("LABEL_408", "@name", helper.name), onComplete).Show();
							}
							);
					});
				});
			},
			() =>
			{
				onBack();	
			});
		}
		else
		{
			PresetDialog.Basic.MessageOK(Locale.t("LABEL_411", "@max", _maxSubLeader),
			                             onBack).Show();
		}
	}
	
	void _DemoteFromCommittee(Helper helper, Action onComplete, Action onBack)
	{
		// Same flow as promotion, setting the level to MEMBER, but without the level or capacity
		// checks.
		var option		= PrefabLoader.Load<ScrollMenuOptionGuildMember>(PrefabLoader.ID.ScrollMenuOptionGuildMember_Prefab);
		option.Init(helper);

		PresetDialog.Show.Guild_Double_Confirm_Demote_Committee_Punishment(helper,
		                                                                   option.gameObject,
		() =>
		{
			ViewController.SwitchView(() =>
			{
				Game.GuildSystem.SetAccessLevel(helper.uid, Guild.AccessLevel.MEMBER,
				                                () =>
				{
					var socialSharing = new SocialSharing(ChatManager.MessageType.A_PRESIDENT_RETIRE, helper.name);
					socialSharing.Share(
						() =>
						{
							PresetDialog.Basic.MessageOK(
								Locale.t("LABEL_409", "@name", helper.name),
								onComplete).Show();
						}
						);
				});
			});
		},
		() =>
		{
			onBack();
		});
	}

	void _kickMember(Helper helper, Action onComplete, Action onBack)
	{
		// The idle time and event state are captured when the dialog opens, not when the user
		// confirms.
		var timespan								= (Common.UtcNow - helper.lastlogin);
		bool hasShareGuildEventScore				= helper.guild.nonRootScore > 0;
		bool hasShareGuildEventOnGoing				= Game.runtimeData.sharedGuildMission != null;

		PresetDialog.Show.Guild_Double_Confirm_Kick_Without_Punishment(helper.name,
		() =>
		{
			// Because && binds tighter than ||, this is true when the member has been idle for
			// more than 604800 seconds (seven days), or has neither a shared event score nor an
			// ongoing shared mission. For example, a member idle for three days with a score of 10
			// takes the else branch.
			if(timespan.TotalSeconds > 604800 || !hasShareGuildEventScore && !hasShareGuildEventOnGoing)
			{
				_Confirmed(helper, true);
			}
			else
			{
				_Confirmed(helper);
			}
		},
		() =>
		{
			onBack();
		});
	}
	
	/// <summary>
	/// KickMember takes three callbacks. Success shows a message and reloads the member list. A
	/// penalty request shows the coin cost and, if accepted, calls this method again with
	/// isAcceptPenalty true. Failure shows a message and reloads the list.
	/// </summary>
	private void _Confirmed(Helper kickTarget, bool isAcceptPenalty = false)
	{
		ViewController.SwitchView(
			() =>
            {
                Game.GuildSystem.KickMember(kickTarget, isAcceptPenalty,
				() =>
				{
					PresetDialog.Basic.MessageOK(Locale.t("LABEL_258"),
					                             () => ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST)).Show();
				},
				(coins) =>
                {
                    PresetDialog.Show.Guild_Kick_PenaltyRequired(coins,
                                        () => _Confirmed(kickTarget, true),
                                        () => ViewController.SwitchView(viewIdentifier));
                },
				() =>
				{
					PresetDialog.Basic.MessageOK(Locale.t("DIALOG_19"),
					                             () => ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST)).Show();
				});

            });
	}
	
	void _SendFriendRequest(Helper helper, Action onComplete, Action onBack)
	{
		var option = PrefabLoader.Load<ScrollMenuOptionRequest>(PrefabLoader.ID.ScrollMenuOptionRequest_Prefab);
		option.Init(helper);

		PresetDialog.Create.Social_Send_Friend_Request(option.gameObject, () =>
		{
			// The viewer's own friend capacity is checked first, then the target's. Since <= is
			// used, a list exactly at capacity counts as full.
			if (Game.runtimeData.user.friendsCapacity <= Game.runtimeData.user.totalFriends)
			{
				PresetDialog.Create.Social_Friends_Full(onBack).Show();
			}
			else if( helper.friendsCapacity <= helper.totalFriends )
			{
				PresetDialog.Create.Social_Target_Friends_Full(onBack).Show();
			}
			else
			{
				ViewController.SwitchView(() =>
				{
					Game.SendFriendRequest(helper.uid,
					                       () =>
					{
						PresetDialog.Create.Social_Send_Friend_Request_Complete(onComplete).Show();
					},
					                       (errorCode) =>
					{
						// Any error code shows the target-list-full dialog and then runs
						// onComplete, not onBack.
						PresetDialog.Create.Social_Friend_Request_Target_List_Full(onComplete).Show();
					});
				});
			}

		}, () => onBack()).Show();
	}
	
	/// <summary>
	/// Scrolls to the top and resets the layout first. The adapter and position map are rebuilt
	/// before both the footer and the list receive the new data.
	/// </summary>
	protected void _RefreshList()
	{
		listPrefab.ForceTop();
		_ResetScrollingPage();
		_RenewAdapter();
		footerPanel.Setup(_sortType, Game.GetFilteredGuildMember(), _OnGoToMyRank);
		listPrefab.Refresh(adapter);
	}

	void _RenewAdapter()
	{
		titleBar.SetButtonTitle(Common.GetSortingTypeName(_sortType));
		
		// Sorting happens in Game before the filtered list is read, so the map offsets follow the
		// new sort order. Dictionary.Add would throw if a uid appeared twice.
		Game.SortGuildMembers(_sortType);

		adapter = new ListViewAdapter();
		itemPositionMap = new Dictionary<int,float>();
		int i = 0;
		foreach (var member in Game.GetFilteredGuildMember())
		{
			// Rows are the list's ROW_SPACING (122) apart, so the third member sits at 244.
			itemPositionMap.Add(member.uid, i * ListPrefab.ROW_SPACING);
			i++;

			adapter.Add(member, "", -1);
		}
	}

	public override float OnEnter()
	{
		// The footer follows the view's enter and exit transitions.
		footerPanel.OnEnter(null);
		return base.OnEnter();
	}

	public override float OnExit()
	{
		footerPanel.OnExit(null);
		return base.OnExit();
	}

	public override void OnExitDidFinish()
	{
		// The size label was loaded under the title bar, so on exit it is moved under this view's
		// transform.
		if (this._size != null)
			this._size.transform.parent		= this.transform;
		base.OnExitDidFinish();
	}

	List<SortingOptions.Option> _CreateSortingOptions()
	{
		var options = new List<SortingOptions.Option>();
		foreach (var type in _availableSortType)
		{
			// Copied so that each closure keeps its own sort type, whatever the compiler's foreach
			// capture rules.
			var tempSortType = type;

            // The event-point sort is left out of the menu unless the config flag enables it.
            if (type == SortType.GUILD_EVENT_POINT && !Core.Config.GuildSetting.showEventPointSorting)
            {
                continue;
            }

            options.Add(new SortingOptions.Option(Common.GetSortingTypeName(tempSortType), () =>
			{
				// The setter writes the choice to runtime data, and the list is then rebuilt in
				// that order.
				_sortType = tempSortType;
				_RefreshList();
			}));
		}
		return options;
	}
}
