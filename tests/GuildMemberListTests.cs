/*
 * Drives the guild member list view end to end. Each test resets the host and runtime data, seeds
 * a guild led by the player (uid 1), switches to the view and plays a frame. It then taps buttons
 * found by their text label and reads rows, dialogs and runtime data back. All helpers share the
 * static Game.runtimeData and the live scene, so OpenGuild (directly or through OptionsFor) must
 * run before any Tap. Tap always plays one frame afterwards so that whatever the tap opened exists
 * for the next lookup.
 */
using System;
using System.IO;
using System.Linq;
using SoftEngine;
using UnityEngine;
using Xunit;

public class GuildMemberListTests
{
    /// <summary>
    /// Captured once when the class loads; every lastlogin is offset from it, so daysAway 8 means
    /// eight days before this instant, not before the test runs.
    /// </summary>
    static readonly DateTime Now = DateTime.UtcNow;

    static Helper Member(int uid, string name, int level = 50, int daysAway = 1, int sharedScore = 0)
    {
        // donateCoin is uid × 100, so Cyra (3) has 300, Aria (2) has 200 and Me (1) has 100, which
        // fixes the donation sort order. friendsCapacity 10 is what totalFriends = 10 fills in the
        // friend request test.
        return new Helper { uid = uid, name = name, level = level, lastlogin = Now.AddDays(-daysAway), friendsCapacity = 10,
            guild = new GuildMemberRecord { nonRootScore = sharedScore, donateCoin = uid * 100 } };
    }

    /// <summary>
    /// The player (uid 1, "Me") leads a guild with the given other members, then opens the list.
    /// </summary>
    static Helper OpenGuild(params Helper[] others)
    {
        // Scene objects and player state live in statics, so both are rebuilt here or earlier
        // tests would leak into this one.
        Host.Clear();
        Game.runtimeData = new RuntimeData();
        var user = Game.runtimeData.user;
        user.uid = 1;
        user.isGuildLeader = true;
        user.friendsCapacity = 10;
        // Both rights are granted so the kick and committee options appear for ordinary targets.
        user.guildPermission = new GuildPermission { kickMember = true, setAccessLevel = true };
        user.guild.maxMember = 30;
        var me = Member(1, "Me", daysAway: 0);
        me.isSelf = me.isGuildLeader = true;
        user.guild.members.Add(me);
        user.guild.members.AddRange(others);
        ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST);
        // One frame lets the view build its rows before any lookup.
        Host.PlayFrame(0.02f);
        return me;
    }

    static Button[] Buttons()
    {
        // Only buttons carrying a non-empty text label are kept, so unlabeled buttons can never
        // match a Tap.
        return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.GetComponentsInChildren<TextMesh>().Any(t => t.text != "")).ToArray();
    }

    static void Tap(string label)
    {
        // Last with a predicate throws when no labeled button matches, so tapping a label that is
        // not on screen fails the test at this point.
        Buttons().Last(b => b.GetComponentsInChildren<TextMesh>().Any(t => t.text == label)).Tap();
        Host.PlayFrame(0.02f);
    }

    static string[] DialogButtons()
    {
        // Last throws when no dialog is open, so callers must have opened one.
        var dialog = UnityEngine.Object.FindObjectsOfType<DialogBuilder.Dialog>().Last();
        return dialog.buttonContainer_T.GetComponentsInChildren<TextMesh>().Select(t => t.text).ToArray();
    }

    static string DialogMessage()
    {
        return UnityEngine.Object.FindObjectsOfType<DialogBuilder.Dialog>().Last().message_TC.Text;
    }

    static string[] Rows()
    {
        // Sorting by descending y puts the top of the screen first, so the array matches display
        // order.
        return UnityEngine.Object.FindObjectsOfType<ScrollMenuOptionGuildMember>().OrderByDescending(r => r.transform.position.y).Select(r => r.name_TC.Text).ToArray();
    }

    [Fact]
    public void Opening_ListsTheMembersByLastOnline()
    {
        // Members are passed out of order. The expected Me, Aria, Cyra follows recency of
        // lastlogin: 0, 2 and 5 days away.
        OpenGuild(Member(3, "Cyra", daysAway: 5), Member(2, "Aria", daysAway: 2));

        Assert.Equal(ViewIndex.GUILD_MEMBER_LIST, ViewController.currentViewIndex);
        Assert.Equal(new[] { "Me", "Aria", "Cyra" }, Rows());
        // The size label is member count over maxMember: the player plus two others gives 3 over
        // 30.
        Assert.Equal("3 / 30", UnityEngine.Object.FindObjectOfType<MenuTitleBarSize>().size_TC.Text);
        Assert.True(Game.runtimeData.hasEnteredGuildMembersView);
    }

    /// <summary>
    /// Opens the list with the target beside the player (the player alone for a null target) and
    /// taps the target's row.
    /// </summary>
    static string[] OptionsFor(Helper target, Action<User> setUp = null)
    {
        // Every call reopens the guild, so changes from a previous call, such as a mutated target,
        // only carry over through the Helper object itself.
        if (target == null)
            OpenGuild();
        else
            OpenGuild(target);
        // setUp runs after the view is built, so its changes only reach what is read when the row
        // is tapped or later.
        if (setUp != null)
            setUp(Game.runtimeData.user);
        // A null target taps the player's own row.
        Tap(target == null ? "Me" : target.name);
        return DialogButtons();
    }

    [Fact]
    public void OptionsOffered_DependOnWhoIsTapped()
    {
        Assert.Equal(new[] { "View card", "Set helper card", "Set helper rune" }, OptionsFor(null));
        var friend = Member(2, "Aria");
        friend.isFriend = true;
        // A friend gets no "Friend request" option, and the player's rights add kick and
        // promotion.
        Assert.Equal(new[] { "View card", "Kick out", "Make committee member" }, OptionsFor(friend));
        var leader = Member(2, "Lead");
        leader.isGuildLeader = true;
        // With a leader as the target, no "Kick out" is offered even though the player still holds
        // kickMember.
        Assert.Equal(new[] { "View card", "Friend request", "Make committee member" }, OptionsFor(leader, user => user.isGuildLeader = false));
        var committee = Member(2, "Sub");
        committee.isGuildCommittee = true;
        Assert.Equal(new[] { "View card", "Friend request", "Remove from committee", "Give the kick right" }, OptionsFor(committee));
        // The same Helper is changed between calls; with kickMember set, the label flips from
        // "Give" to "Take".
        committee.guildPermission.kickMember = true;
        Assert.Equal(new[] { "View card", "Friend request", "Remove from committee", "Take the kick right" }, OptionsFor(committee));
        var achiever = Member(2, "Star");
        achiever.haveAchievement = true;
        // An empty GuildPermission removes the player's rights; "Achievements" is still offered
        // and leads to the achievement view.
        Assert.Contains("Achievements", OptionsFor(achiever, user => user.guildPermission = new GuildPermission()));
        Tap("Achievements");
        Assert.Equal(ViewIndex.ACHIEVEMENT_VIEW, ViewController.currentViewIndex);
    }

    [Fact]
    public void Kick_RefusesAFounder_AndAMemberTheServerDoesNotKnow()
    {
        var founder = Member(2, "Old");
        founder.isGuildFounder = true;
        OptionsFor(founder);
        Tap("Kick out");
        Assert.Equal("A founder cannot be kicked out.", UnityEngine.Object.FindObjectsOfType<DialogBuilder.Dialog>().Last().title_TC.Text);

        OptionsFor(Member(2, "Gone"));
        // Removing uid 2 after the options dialog opened leaves the tapped row pointing at a
        // member that is no longer in the guild data. The kick then ends in the failure message.
        Game.runtimeData.user.guild.members.RemoveAll(m => m.uid == 2);
        Tap("Kick out");
        Tap("OK");
        Tap("OK");
        Assert.Equal("The member could not be kicked out.", DialogMessage());
    }

    static void Kick(Helper target, bool sharedMission)
    {
        // A non-null sharedGuildMission is the shared-mission case; null means none.
        OptionsFor(target, user => Game.runtimeData.sharedGuildMission = sharedMission ? new GuildMission() : null);
        Tap("Kick out");
        Tap("OK");
        Tap("OK");
    }

    [Fact]
    public void Kick_SendsThePenaltyFlagWhenAwayOverAWeekOrNothingIsShared_ElseConfirmsTheCoinCost()
    {
        // Eight days away passes the one-week line, so the member leaves at once despite the
        // shared score of 5.
        Kick(Member(2, "Away", daysAway: 8, sharedScore: 5), true);
        Assert.Equal("The member has left the guild.", DialogMessage());
        Kick(Member(2, "Idle", daysAway: 1), false);
        Assert.Equal("The member has left the guild.", DialogMessage());
        // Each Kick reopens the guild, so this checks only the second kick: the player alone
        // remains.
        Assert.Single(Game.runtimeData.user.guild.members);

        // Recent and with a shared score of 5, the member gets a coin cost confirmation instead.
        // The member stays listed (count 2) until OK is tapped.
        Kick(Member(2, "Busy", daysAway: 1, sharedScore: 5), false);
        Assert.Contains("50 coins", DialogMessage());
        Assert.Equal(2, Game.runtimeData.user.guild.members.Count);
        Tap("OK");
        Assert.Equal("The member has left the guild.", DialogMessage());
        Tap("OK");
        Assert.Equal(new[] { "Me" }, Rows());
    }

    [Fact]
    public void Promotion_IsRefusedBelowTheLevelAndAtTheMaximum_ElsePromotesAndDemotes()
    {
        // Level 10 is below the required 30.
        OptionsFor(Member(2, "Low", level: 10));
        Tap("Make committee member");
        Assert.Equal("A committee member must be level 30 or higher.", DialogMessage());

        // Three existing committee uids already fill the committee.
        OptionsFor(Member(2, "Aria"), user => user.guild.committeeUids.AddRange(new[] { 7, 8, 9 }));
        Tap("Make committee member");
        Assert.Equal("The committee is full: at most 3 members.", DialogMessage());

        OptionsFor(Member(2, "Aria"));
        Tap("Make committee member");
        Tap("OK");
        Tap("OK");
        // Exactly Aria's uid is stored and the guild chat announces her.
        Assert.Equal(new[] { 2 }, Game.runtimeData.user.guild.committeeUids);
        Assert.Equal("Aria joined the guild committee.", ChatManager.guildChannel.Last());
        Tap("OK");
        Tap("Aria");
        Tap("Give the kick right");
        Tap("OK");
        // Index 1 is Aria because the player is always added first.
        Assert.True(Game.runtimeData.user.guild.members[1].guildPermission.kickMember);
        Tap("OK");
        Tap("Aria");
        Tap("Remove from committee");
        Tap("OK");
        Tap("OK");
        Assert.Empty(Game.runtimeData.user.guild.committeeUids);
        Assert.False(Game.runtimeData.user.guild.members[1].isGuildCommittee);
    }

    [Fact]
    public void GoToMyRank_IsIgnoredWhileScrollingAndWhenThePlayerIsNotListed()
    {
        // Console output is captured to count MENUOPTION_CLICK entries. Split then Skip(1) yields
        // one element per occurrence.
        var log = new StringWriter();
        Console.SetOut(log);
        OpenGuild(Member(2, "Aria"), Member(3, "Borin"));
        Tap("Go to me");
        // The second tap lands while the first scroll is running and logs nothing.
        Tap("Go to me");
        Assert.Single(log.ToString().Split("MENUOPTION_CLICK").Skip(1));

        OpenGuild(Member(2, "Aria"));
        // Uid 99 matches no listed member, so no new click is logged. The earlier entry is still
        // in the same log, hence Single again.
        Game.runtimeData.user.uid = 99;
        Tap("Go to me");
        Assert.Single(log.ToString().Split("MENUOPTION_CLICK").Skip(1));
    }

    [Fact]
    public void EmptyGuild_ShowsTheFailDialogAndLeadsToGuildMain()
    {
        Host.Clear();
        Game.runtimeData = new RuntimeData();
        // GUILD_MAIN is shown first as the view the fail dialog returns to, and the fresh
        // RuntimeData has no members.
        ViewController.SwitchView(ViewIndex.GUILD_MAIN);

        ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST);
        Host.PlayFrame(0.02f);

        // The member list view is never created for an empty guild.
        Assert.Null(UnityEngine.Object.FindObjectOfType<Guild_MemberList_View>());
        Tap("OK");
        Assert.Equal(ViewIndex.GUILD_MAIN, ViewController.currentViewIndex);
    }

    [Fact]
    public void Sorting_ReadsAnUnofferedStoredTypeAsLastOnline_AndHidesEventPointsBySetting()
    {
        // This setting is global config, so the finally block restores it for other tests.
        Core.Config.GuildSetting.showEventPointSorting = false;
        try
        {
            OpenGuild(Member(3, "Cyra", daysAway: 5), Member(2, "Aria", daysAway: 2));
            // ID is a stored type the menu does not offer. On reopening, the list reads it as last
            // online order.
            Game.runtimeData.currentSortingType.guildMemberList = SortType.ID;
            ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST);
            Host.PlayFrame(0.02f);
            Assert.Equal(new[] { "Me", "Aria", "Cyra" }, Rows());

            Tap("Last online");
            // With the setting off, no event point option is listed.
            Assert.Equal(new[] { "Last online", "Coins donated", "Guild wars", "Attribute", "Cancel" }, DialogButtons());
            Tap("Coins donated");
            // Donation order descends by donateCoin: 300, 200, 100.
            Assert.Equal(new[] { "Cyra", "Aria", "Me" }, Rows());
            Assert.Equal(SortType.DONATE_COIN, Game.runtimeData.currentSortingType.guildMemberList);
        }
        finally
        {
            Core.Config.GuildSetting.showEventPointSorting = true;
        }
    }

    [Fact]
    public void FriendRequest_IsRefusedWhenEitherSideIsFull_OrSentTwice()
    {
        // A totalFriends of 10 equals the capacity of 10 set in OpenGuild.
        OptionsFor(Member(2, "Aria"), user => user.totalFriends = 10);
        Tap("Friend request");
        Tap("OK");
        Assert.Equal("Your friend list is full.", DialogMessage());

        var full = Member(2, "Aria");
        full.totalFriends = 10;
        OptionsFor(full);
        Tap("Friend request");
        Tap("OK");
        Assert.Equal("Their friend list is full.", DialogMessage());

        // The same newcomer (uid 50) is asked twice. The first request is sent and the second is
        // refused.
        foreach (var expected in new[] { "Friend request sent.", "Their friend request list is full." })
        {
            OptionsFor(Member(50, "Newcomer"));
            Tap("Friend request");
            Tap("OK");
            Assert.Equal(expected, DialogMessage());
        }
    }

    [Fact]
    public void BackKey_ClosesTheNewestOverlay_BeforeTheView()
    {
        OptionsFor(Member(2, "Aria"));
        // Back closes the options dialog only, and the view stays.
        ViewController.BackPressed();
        Host.PlayFrame(0.02f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DialogBuilder.Dialog>());
        Assert.Equal(ViewIndex.GUILD_MEMBER_LIST, ViewController.currentViewIndex);

        OptionsFor(Member(2, "Aria"));
        Tap("Kick out");
        // Back closes the kick confirmation and leaves the options dialog underneath as the single
        // open dialog.
        ViewController.BackPressed();
        Host.PlayFrame(0.02f);
        Assert.Equal(new[] { "View card", "Friend request", "Kick out", "Make committee member" }, DialogButtons());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DialogBuilder.Dialog>());

        var merchandise = new Merchandise { merchandiseID = 3, merchandiseTitle = "Water Sprite", merchandiseType = TOS.RewardType.RECOVERY, requireValue = "50", remaining = 10 };
        Game.runtimeData.merchandises.Add(merchandise);
        Game.runtimeData.user.soul = 500;
        // A purchase pop-up is opened over the view. Back closes it without buying, so soul and
        // stock stay at 500 and 10.
        ResourcesManager.PrefabLoader.Load<SoulPurchasePopUpDialog>(ResourcesManager.PrefabLoader.ID.SoulPurchasePopUpDialog_Prefab).Setup(merchandise);
        ViewController.BackPressed();
        Host.PlayFrame(0.02f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SoulPurchasePopUpDialog>());
        Assert.Equal((500, 10), (Game.runtimeData.user.soul, merchandise.remaining));
        Assert.Equal(ViewIndex.GUILD_MEMBER_LIST, ViewController.currentViewIndex);
    }
}
