/*
 * Checks the game's sorting routines against small hand-built inventories. The helpers replace
 * Game.runtimeData with a fresh one and fill it, and each test then sorts with a type, a fallback
 * type and a purpose and reads back the ordered ids. The expected orders cover which items each
 * purpose filters out or pins first, how ties are broken, whether a sort works in place or returns
 * a new sequence, and when a repeated sort is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GameSortTests
{
    static readonly DateTime Day = new DateTime(2026, 1, 1);

    /// <summary>
    /// An item's age is set by counting days back from the fixed Day, so a smaller daysOld value
    /// means a newer item.
    /// </summary>
    static Rune NewRune(int feverId, int star = 1, int daysOld = 0, bool helper = false, bool guildHelper = false,
        bool inDeck = false, bool inUse = false, bool bookmark = false, int sellCoin = 0)
    {
        return new Rune { feverId = feverId, star = star, created = Day.AddDays(-daysOld), isHelper = helper, isGuildHelper = guildHelper,
            inDeck = inDeck, inUse = inUse, bookmark = bookmark, sellCoin = sellCoin };
    }

    static RuneEssence NewEssence(int genusId, int rare = 1, int craftId = 0, bool bookmark = false, int sellCoin = 0, int daysOld = 0)
    {
        return new RuneEssence { genusId = genusId, rare = rare, craftId = craftId, bookmark = bookmark, sellCoin = sellCoin, created = Day.AddDays(-daysOld) };
    }

    static void GiveRunes(params Rune[] runes)
    {
        // This replaces the whole runtime data, so anything set up before the call, such as
        // essences, is discarded.
        Game.runtimeData = new RuntimeData();
        foreach (var rune in runes)
            Game.runtimeData.user.runesInventory.runes.Add(rune.feverId, rune);
    }

    static void GiveEssences(params RuneEssence[] essences)
    {
        Game.runtimeData = new RuntimeData();
        foreach (var essence in essences)
            Game.runtimeData.user.runesEssenceInventory.inventory.Add(essence.genusId, essence);
    }

    static int[] RuneIds() { return Game.runtimeData.sortedRuneInventory.Select(r => r.feverId).ToArray(); }
    static int[] EssenceIds() { return Game.runtimeData.sortedRuneEssenceInventory.Select(e => e.genusId).ToArray(); }

    [Fact]
    public void SortRuneEssenceInventory_ListsUncraftedEssencesInOrder()
    {
        // Essence 2 has a non-zero craftId and is expected to be dropped. The other essences come
        // back in ascending id order, whatever order they were added in.
        GiveEssences(NewEssence(3), NewEssence(1), NewEssence(2, craftId: 7), NewEssence(4, craftId: 0));

        Game.SortRuneEssenceInventory(SortType.ID, SortType.ID, SortCardsFor.INVENTORY, true);

        Assert.Equal(new[] { 1, 3, 4 }, EssenceIds());
    }

    [Fact]
    public void SortRuneInventory_PinsHelperGuildHelperAndDeckRunes_ButNotForSetTeam()
    {
        GiveRunes(NewRune(1, daysOld: 0), NewRune(2, daysOld: 3, inDeck: true), NewRune(3, daysOld: 2, guildHelper: true), NewRune(4, daysOld: 1, helper: true));

        Game.SortRuneInventory(SortType.NEW_GET, SortType.ID, SortCardsFor.INVENTORY, true);
        // For the inventory purpose the helper (4), guild helper (3) and deck (2) runes are pinned
        // first in that order, and rune 1 follows. For setting up a team, the pins are ignored and
        // runes are ordered newest first by age: 0, 1, 2 and 3 days old.
        Assert.Equal(new[] { 4, 3, 2, 1 }, RuneIds());

        Game.SortRuneInventory(SortType.NEW_GET, SortType.ID, SortCardsFor.SET_TEAM, true);
        Assert.Equal(new[] { 1, 4, 3, 2 }, RuneIds());
    }

    [Fact]
    public void SortRunesGallery_OrdersByStarThenFeverId()
    {
        Game.runtimeData = new RuntimeData();
        Game.runtimeData.galleryFevers = new List<Rune> { NewRune(5, star: 2), NewRune(2, star: 5), NewRune(1, star: 2) };

        Game.SortRunesGallery(SortType.RARITY, SortType.ID, true);

        // Star 5 (id 2) comes first. Ids 1 and 5 share star 2, and the lower id comes first.
        Assert.Equal(new[] { 2, 1, 5 }, Game.runtimeData.sortedRuneGallery.Select(r => r.feverId).ToArray());
    }

    [Fact]
    public void SortMerchandise_PutsWeeklySpecialsFirstThenHigherIds()
    {
        Game.runtimeData = new RuntimeData();
        Game.runtimeData.merchandises = new List<Merchandise> {
            new Merchandise { merchandiseID = 1, isWeeklySpecialMerchandise = true }, new Merchandise { merchandiseID = 3 },
            new Merchandise { merchandiseID = 2, isWeeklySpecialMerchandise = true } };

        Game.SortMerchandise(SortType.MERCHANDISE_WEEKLY_SPECIAL_FIRST, true);
        // Weekly specials 2 and 1 lead with the higher id first, followed by 3. The sort reorders
        // Game.runtimeData.merchandises itself, and the later sort by ID is expected to leave the
        // order unchanged.
        Assert.Equal(new[] { 2, 1, 3 }, Game.runtimeData.merchandises.Select(m => m.merchandiseID).ToArray());

        Game.SortMerchandise(SortType.ID, true);
        Assert.Equal(new[] { 2, 1, 3 }, Game.runtimeData.merchandises.Select(m => m.merchandiseID).ToArray());
    }

    static Helper NewHelper(int uid, int attack = 0, int attribute = 0, int daysAway = 0, bool friend = false)
    {
        return new Helper { uid = uid, lastlogin = Day.AddDays(-daysAway), isFriend = friend,
            helperCard = new Card { attack = attack, attribute = attribute } };
    }

    [Fact]
    public void SortMailContacts_HandsStatAndUnlistedTypesToSortFriends()
    {
        var contacts = new List<Helper> { NewHelper(3, attack: 10, daysAway: 2), NewHelper(1, attack: 30, daysAway: 1), NewHelper(2, attack: 10, daysAway: 3) };

        // The same list is returned, sorted in place. Attack 30 (uid 1) comes first, and the tie
        // at attack 10 puts uid 2 before uid 3.
        Assert.Same(contacts, Game.SortMailContacts(contacts, SortType.ATTACK, true));
        Assert.Equal(new[] { 1, 2, 3 }, contacts.Select(h => h.uid).ToArray());

        Game.SortMailContacts(contacts, SortType.LAST_ONLINE, true);
        // Logins 1, 2 and 3 days ago give the order 1, 3, 2.
        Assert.Equal(new[] { 1, 3, 2 }, contacts.Select(h => h.uid).ToArray());

        Game.SortMailContacts(contacts, SortType.RARITY, true);
        // No contact has a rarity set, so sorting by rarity is expected to keep the previous
        // order.
        Assert.Equal(new[] { 1, 3, 2 }, contacts.Select(h => h.uid).ToArray());
    }

    [Fact]
    public void SortMailContacts_FriendsFirstThenAttribute()
    {
        var contacts = new List<Helper> { NewHelper(1, attribute: 1), NewHelper(2, attribute: 2, friend: true), NewHelper(3, attribute: 0) };

        Game.SortMailContacts(contacts, SortType.MAILBOX_FRIENDS_FIRST, true);

        // The friend (uid 2) comes first, and the others follow by ascending attribute: 0 (uid 3)
        // before 1 (uid 1).
        Assert.Equal(new[] { 2, 3, 1 }, contacts.Select(h => h.uid).ToArray());
    }

    [Fact]
    public void SortPlayerMissionProgress_ReachedUnclaimedFirst_ThenInProgress_ThenClaimed()
    {
        Game.runtimeData = new RuntimeData();
        var held = Game.runtimeData.playerMissionProgress.missionProgresses;
        held.Add(new PlayerMissionProgressController.MissionProgress { missionId = 1, progress = 5, goal = 5, rewardClaimed = true });
        held.Add(new PlayerMissionProgressController.MissionProgress { missionId = 4, progress = 1, goal = 5 });
        held.Add(new PlayerMissionProgressController.MissionProgress { missionId = 3, progress = 5, goal = 5 });
        held.Add(new PlayerMissionProgressController.MissionProgress { missionId = 2, progress = 0, goal = 5 });

        var sorted = Game.SortPlayerMissionProgress(Game.runtimeData.playerMissionProgress);

        // Mission 3 is reached but unclaimed, missions 2 and 4 are still in progress, and mission
        // 1 is already claimed. The second assertion shows the sort returns a new sequence and
        // leaves the held list in its original order.
        Assert.Equal(new[] { 3, 2, 4, 1 }, sorted.Select(m => m.missionProgress.missionId).ToArray());
        Assert.Equal(new[] { 1, 4, 3, 2 }, held.Select(m => m.missionId).ToArray());
    }

    [Fact]
    public void Sorts_ReturnEarlyOnTheSameTypeAndPurpose_UnlessForced()
    {
        GiveRunes(NewRune(2), NewRune(1));
        Game.SortRuneEssenceInventory(SortType.RARITY, SortType.ID, SortCardsFor.INVENTORY, true);
        Game.SortRuneInventory(SortType.ID, SortType.ID, SortCardsFor.INVENTORY, true);
        // Rune 0 is added without a forced sort, so the next call with the same type and purpose
        // is expected to skip the sort and keep showing only 1 and 2.
        Game.runtimeData.user.runesInventory.runes.Add(0, NewRune(0));

        Game.SortRuneInventory(SortType.ID, SortType.ID, SortCardsFor.INVENTORY);
        Assert.Equal(new[] { 1, 2 }, RuneIds());

        // The essence sort keeps its own cache, so the rune sort above does not make it skip.
        Game.runtimeData.user.runesEssenceInventory.inventory.Add(9, NewEssence(9));
        Game.SortRuneEssenceInventory(SortType.ID, SortType.ID, SortCardsFor.INVENTORY);
        // GiveRunes created an empty essence inventory, so essence 9 is the only one listed.
        Assert.Equal(new[] { 9 }, EssenceIds());

        Game.SortRuneInventory(SortType.ID, SortType.ID, SortCardsFor.INVENTORY, true);
        Assert.Equal(new[] { 0, 1, 2 }, RuneIds());
    }

    [Fact]
    public void Skill_SortsByTheLastType()
    {
        GiveRunes(NewRune(1, star: 1), NewRune(2, star: 3), NewRune(3, star: 2));

        Game.SortRuneInventory(SortType.SKILL, SortType.RARITY, SortCardsFor.SET_TEAM, true);

        // Sorting by skill is expected to follow the fallback type, rarity, giving stars 3, 2, 1.
        Assert.Equal(new[] { 2, 3, 1 }, RuneIds());
    }

    [Fact]
    public void SellAndLevelUp_DropRunesInUseOrBookmarked_EmbedDropsBookmarkedEssences_SellCoinAlwaysFilters()
    {
        GiveRunes(NewRune(1), NewRune(2, inUse: true), NewRune(3, bookmark: true), NewRune(4));
        Game.SortRuneInventory(SortType.RARITY, SortType.ID, SortCardsFor.SELL, true);
        // For selling and for level-up, rune 2 (in use) and rune 3 (bookmarked) are dropped, while
        // the inventory purpose keeps all four runes.
        Assert.Equal(new[] { 1, 4 }, RuneIds());
        Game.SortRuneInventory(SortType.ATTRIBUTE, SortType.ID, SortCardsFor.LEVEL_UP, true);
        Assert.Equal(new[] { 1, 4 }, RuneIds());
        Game.SortRuneInventory(SortType.RARITY, SortType.ID, SortCardsFor.INVENTORY, true);
        Assert.Equal(4, RuneIds().Length);

        GiveEssences(NewEssence(1, rare: 1), NewEssence(2, rare: 2, bookmark: true), NewEssence(3, rare: 3));
        Game.SortRuneEssenceInventory(SortType.RARITY, SortType.ID, SortCardsFor.EMBED, true);
        // For embedding, the bookmarked essence 2 is dropped, and the rest are ordered by rarity
        // from highest to lowest.
        Assert.Equal(new[] { 3, 1 }, EssenceIds());
        Game.SortRuneEssenceInventory(SortType.RARITY, SortType.ID, SortCardsFor.INVENTORY, true);
        Assert.Equal(new[] { 3, 2, 1 }, EssenceIds());
        Game.SortRuneEssenceInventory(SortType.SELL_COIN, SortType.ID, SortCardsFor.INVENTORY, true);
        // Sorting by sell coin is expected to filter out one of the three essences even for the
        // inventory purpose. Every sell price here is 0, so the test checks only the count.
        Assert.Equal(2, EssenceIds().Length);
    }
}
