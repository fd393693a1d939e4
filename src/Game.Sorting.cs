/*
 * Sorts the client's lists for display: rune essences, runes, the rune gallery, shop merchandise,
 * mail contacts and mission progress. Results go into lists in Game.runtimeData or into the list
 * passed in. Every sort but the mission one remembers its last type in static fields, plus the
 * purpose for the two inventories, and returns early on a repeat unless forceSort is set. The
 * inventory sorts rebuild their list from the user's data, and for some purposes drop bookmarked
 * or in-use items. Most orderings add CompareTo results scaled by powers of two, so the
 * highest-weighted key that differs decides; SKILL has no ordering of its own and reuses the
 * caller's _lastType.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Game : TOSProfiler.IProfilingDelegate
{
    /// <summary>
    /// Rebuilds runtimeData.sortedRuneEssenceInventory from the user's essence inventory and orders
    /// it by type. SELL, LEVEL_UP and EMBED drop bookmarked essences under NEW_GET and RARITY, and
    /// SELL_COIN drops them for any purpose. A type or purpose with no case below leaves the
    /// rebuilt list in the order the dictionary's Values yield.
    /// </summary>
    public static void SortRuneEssenceInventory(SortType type, SortType _lastType, SortCardsFor purpose, bool forceSort = false)
    {
        // Skips the work when the criterion and purpose match the last call, unless forceSort is
        // set.
        if (_sortInventoryType == type && _sortInventoryPurpose == purpose && !forceSort)
            return;
        // The type is stored as passed, before SKILL is swapped for _lastType below. A second
        // SKILL call therefore returns early even if _lastType has changed, unless forceSort is
        // set.
        _sortInventoryType = type;
        _sortInventoryPurpose = purpose;
        // Only essences with craftId of 0 or less are listed. ToList makes a new list on each
        // call, and the old sorted list is not changed.
        Game.runtimeData.sortedRuneEssenceInventory = Enumerable.ToList<RuneEssence>(Enumerable.Where<RuneEssence>(Game.runtimeData.user.runesEssenceInventory.inventory.Values, essence => essence.craftId <= 0));
        // If _lastType is itself SKILL, or a type with no case here, the list stays unsorted.
        if (type == SortType.SKILL)
            type = _lastType;
        switch (type)
        {
            case SortType.ID:
                // genusId is the only key, and List.Sort is not stable, so essences that share a
                // genusId may come out in any order.
                Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => x.genusId.CompareTo(y.genusId));
                break;
            case SortType.NEW_GET:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // Newest first, then rarity highest first, then feverSkillType and
                        // skillType ascending. With weights 8, 4, 2 and 1, the first differing key
                        // wins as long as each CompareTo gives -1, 0 or 1, because the lower terms
                        // add up to at most 7. Example: if x is newer, the first term is 8 * -1 =
                        // -8. Even if y is rarer and both skill keys favour y (+4 +2 +1), the sum
                        // is -1, so x still comes first.
                        Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 8 * y.created.CompareTo(x.created) + 4 * y.rare.CompareTo(x.rare) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                    case SortCardsFor.EMBED:
                        // Bookmarked essences are left out for these purposes; the Where result
                        // replaces the list built above before it is sorted.
                        Game.runtimeData.sortedRuneEssenceInventory = Enumerable.ToList<RuneEssence>(Enumerable.Where<RuneEssence>(Game.runtimeData.sortedRuneEssenceInventory, essence => !essence.bookmark));
                        Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 8 * y.created.CompareTo(x.created) + 4 * y.rare.CompareTo(x.rare) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                        break;
                }
                break;
            case SortType.RARITY:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // Same order as NEW_GET without the creation key, so rarity decides first,
                        // with weights 4, 2 and 1.
                        Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 4 * y.rare.CompareTo(x.rare) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                    case SortCardsFor.EMBED:
                        Game.runtimeData.sortedRuneEssenceInventory = Enumerable.ToList<RuneEssence>(Enumerable.Where<RuneEssence>(Game.runtimeData.sortedRuneEssenceInventory, essence => !essence.bookmark));
                        Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 4 * y.rare.CompareTo(x.rare) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                        break;
                }
                break;
            case SortType.SELL_COIN:
                // SELL_COIN drops bookmarked essences for every purpose, INVENTORY included, and
                // sorts by sell coin, highest first.
                Game.runtimeData.sortedRuneEssenceInventory = Enumerable.ToList<RuneEssence>(Enumerable.Where<RuneEssence>(Game.runtimeData.sortedRuneEssenceInventory, essence => !essence.bookmark));
                Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 4 * y.sellCoin.CompareTo(x.sellCoin) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                break;
            case SortType.FAVOUR:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // bool orders false before true, so y.bookmark.CompareTo(x.bookmark) puts
                        // bookmarked essences first. Only INVENTORY has a FAVOUR order; other
                        // purposes get the rebuilt list unsorted.
                        Game.runtimeData.sortedRuneEssenceInventory.Sort((x, y) => 8 * y.bookmark.CompareTo(x.bookmark) + 4 * y.rare.CompareTo(x.rare) + 2 * x.skill.feverSkillType.CompareTo(y.skill.feverSkillType) + x.skill.skillType.CompareTo(y.skill.skillType));
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Same contract as SortRuneEssenceInventory for runes, with the result in
    /// runtimeData.sortedRuneInventory. It keeps its own type and purpose cache fields.
    /// </summary>
    public static void SortRuneInventory(SortType type, SortType _lastType, SortCardsFor purpose, bool forceSort = false)
    {
        if (_sortRuneInventoryType == type && _sortRuneInventoryPurpose == purpose && !forceSort)
            return;
        // As with essences, the cache stores the type as passed, before SKILL is replaced.
        _sortRuneInventoryType = type;
        _sortRuneInventoryPurpose = purpose;
        // Every rune is listed; there is no craftId filter here as there is for essences.
        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Game.runtimeData.user.runesInventory.runes.Values);
        if (type == SortType.SKILL)
            type = _lastType;
        switch (type)
        {
            case SortType.ID:
                // feverId is the only key, and List.Sort is unstable, so runes with equal ids have
                // no set order.
                Game.runtimeData.sortedRuneInventory.Sort((x, y) => x.feverId.CompareTo(y.feverId));
                break;
            case SortType.NEW_GET:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // Ten keys, weighted 512 down to 1. Helpers, guild helpers and runes in a
                        // deck come first (true before false, read descending), then the newest.
                        // After that come runeType ascending, star highest first, then elementId,
                        // raceType, RuneTypeSortIndex and feverId ascending. A helper outranks a
                        // non-helper even if every lower key favours the other, since 512 is more
                        // than 256 + 128 + … + 1 = 511.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 512 * y.isHelper.CompareTo(x.isHelper) + 256 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 128 * y.inDeck.CompareTo(x.inDeck) + 64 * y.created.CompareTo(x.created) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        // SET_TEAM drops the helper and deck keys, so runes in a deck or set as
                        // helpers are not grouped first.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 64 * y.created.CompareTo(x.created) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        // SET_HELPER keeps the two helper keys but not inDeck.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.created.CompareTo(x.created) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                        // Runes that are in use or bookmarked are left out for selling and
                        // levelling; the filtered list replaces the full one before sorting.
                        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 64 * y.created.CompareTo(x.created) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
            case SortType.FAVOUR:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // FAVOUR ranks bookmarked runes right after the helper and deck groups,
                        // where NEW_GET uses the creation time.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 512 * y.isHelper.CompareTo(x.isHelper) + 256 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 128 * y.inDeck.CompareTo(x.inDeck) + 64 * y.bookmark.CompareTo(x.bookmark) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 64 * y.bookmark.CompareTo(x.bookmark) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.bookmark.CompareTo(x.bookmark) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
            case SortType.RARITY:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // Star decides right after the helper and deck groups. The weights start
                        // at 256 because there are nine keys here, not ten.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.inDeck.CompareTo(x.inDeck) + 32 * y.star.CompareTo(x.star) + 16 * x.runeType.CompareTo(y.runeType) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        // Under RARITY, SET_TEAM uses exactly the INVENTORY order, helper and deck
                        // groups included, unlike SET_TEAM under the other types.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.inDeck.CompareTo(x.inDeck) + 32 * y.star.CompareTo(x.star) + 16 * x.runeType.CompareTo(y.runeType) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        // Under RARITY, SET_HELPER has no helper keys, so current helpers are not
                        // moved to the top.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * y.star.CompareTo(x.star) + 16 * x.runeType.CompareTo(y.runeType) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * y.star.CompareTo(x.star) + 16 * x.runeType.CompareTo(y.runeType) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
            case SortType.MODE:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // MODE groups by runeType ascending after the helper and deck groups, then
                        // by star, highest first.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.inDeck.CompareTo(x.inDeck) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 128 * y.isHelper.CompareTo(x.isHelper) + 64 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
            case SortType.ATTRIBUTE:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // ATTRIBUTE leads with elementId ascending, then runeType ascending and
                        // star highest first.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.inDeck.CompareTo(x.inDeck) + 32 * x.elementId.CompareTo(y.elementId) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.elementId.CompareTo(y.elementId) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 128 * y.isHelper.CompareTo(x.isHelper) + 64 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 32 * x.elementId.CompareTo(y.elementId) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.elementId.CompareTo(y.elementId) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
            case SortType.SELL_COIN:
                // SELL_COIN drops in-use and bookmarked runes for every purpose, INVENTORY and
                // SET_TEAM included, then sorts by sell coin, highest first.
                Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                Game.runtimeData.sortedRuneInventory.Sort((x, y) => 64 * y.sellCoin.CompareTo(x.sellCoin) + 32 * x.runeType.CompareTo(y.runeType) + 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.raceType.CompareTo(y.raceType) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                break;
            case SortType.RACE:
                switch (purpose)
                {
                    case SortCardsFor.INVENTORY:
                        // RACE leads with raceType ascending after the helper and deck groups;
                        // elementId comes only after runeType and star.
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 256 * y.isHelper.CompareTo(x.isHelper) + 128 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 64 * y.inDeck.CompareTo(x.inDeck) + 32 * x.raceType.CompareTo(y.raceType) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_TEAM:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.raceType.CompareTo(y.raceType) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SET_HELPER:
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 128 * y.isHelper.CompareTo(x.isHelper) + 64 * y.isGuildHelper.CompareTo(x.isGuildHelper) + 32 * x.raceType.CompareTo(y.raceType) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                    case SortCardsFor.SELL:
                    case SortCardsFor.LEVEL_UP:
                        Game.runtimeData.sortedRuneInventory = Enumerable.ToList<Rune>(Enumerable.Where<Rune>(Game.runtimeData.sortedRuneInventory, card => !card.inUse && !card.bookmark));
                        Game.runtimeData.sortedRuneInventory.Sort((x, y) => 32 * x.raceType.CompareTo(y.raceType) + 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.RuneTypeSortIndex.CompareTo(y.RuneTypeSortIndex) + x.feverId.CompareTo(y.feverId));
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Orders runtimeData.sortedRuneGallery by type. There is no purpose, so only the type is
    /// cached, and no items are filtered out.
    /// </summary>
    public static void SortRunesGallery(SortType type, SortType _lastType, bool forceSort = false)
    {
        if (_sortGalleryType == type && !forceSort)
            return;
        _sortGalleryType = type;
        // The timer key is built from _sortGalleryType, which keeps the type as passed even after
        // SKILL is replaced. This way SetTimer and ReadTimer below use the same string.
        Watchdog.SetTimer("SortRuneGallery Start - " + _sortGalleryType);
        // No new list is built with ToList here, unlike the inventory sorts; the Sort calls below
        // run on the object taken from galleryFevers.
        Game.runtimeData.sortedRuneGallery = Game.runtimeData.galleryFevers;
        if (type == SortType.SKILL)
            type = _lastType;
        switch (type)
        {
            case SortType.ID:
                Game.runtimeData.sortedRuneGallery.Sort((x, y) => x.feverId.CompareTo(y.feverId));
                break;
            case SortType.RARITY:
                // Five keys weighted 16 down to 1: star highest first, then elementId, runeType,
                // raceType and feverId ascending. Types with no case, such as NEW_GET, leave the
                // gallery in its current order.
                Game.runtimeData.sortedRuneGallery.Sort((x, y) => 16 * y.star.CompareTo(x.star) + 8 * x.elementId.CompareTo(y.elementId) + 4 * x.runeType.CompareTo(y.runeType) + 2 * x.raceType.CompareTo(y.raceType) + x.feverId.CompareTo(y.feverId));
                break;
            case SortType.MODE:
                Game.runtimeData.sortedRuneGallery.Sort((x, y) => 16 * x.runeType.CompareTo(y.runeType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.raceType.CompareTo(y.raceType) + x.feverId.CompareTo(y.feverId));
                break;
            case SortType.ATTRIBUTE:
                Game.runtimeData.sortedRuneGallery.Sort((x, y) => 16 * x.elementId.CompareTo(y.elementId) + 8 * x.runeType.CompareTo(y.runeType) + 4 * y.star.CompareTo(x.star) + 2 * x.raceType.CompareTo(y.raceType) + x.feverId.CompareTo(y.feverId));
                break;
            case SortType.RACE:
                Game.runtimeData.sortedRuneGallery.Sort((x, y) => 16 * x.raceType.CompareTo(y.raceType) + 8 * y.star.CompareTo(x.star) + 4 * x.elementId.CompareTo(y.elementId) + 2 * x.runeType.CompareTo(y.runeType) + x.feverId.CompareTo(y.feverId));
                break;
        }
        Watchdog.ReadTimer("SortRuneGallery Start - " + _sortGalleryType);
    }

    /// <summary>
    /// Orders runtimeData.merchandises in place. Only MERCHANDISE_WEEKLY_SPECIAL_FIRST has an
    /// ordering; any other type is still cached, and the list keeps its order.
    /// </summary>
    public static void SortMerchandise(SortType type, bool forceSort)
    {
        if (_sortMerchandiseType == type && !forceSort)
            return;
        _sortMerchandiseType = type;
        Watchdog.SetTimer("Sort Merchandise Start - " + _sortMerchandiseType);
        // Weekly specials come first (true before false, read descending), then merchandiseID
        // highest first. The weight of 2 lets the weekly flag outweigh any id difference.
        if (type == SortType.MERCHANDISE_WEEKLY_SPECIAL_FIRST)
            Game.runtimeData.merchandises.Sort((x, y) => 2 * y.isWeeklySpecialMerchandise.CompareTo(x.isWeeklySpecialMerchandise) + y.merchandiseID.CompareTo(x.merchandiseID));
        Watchdog.ReadTimer("Sort Merchandise Start - " + _sortMerchandiseType);
    }

    /// <summary>
    /// Sorts the given list in place and returns that same list. The cache is a single field shared
    /// by all calls, not one per list, so a different list passed with the last type comes back
    /// unsorted unless forceSort is set.
    /// </summary>
    public static List<Helper> SortMailContacts(List<Helper> mailContacts, SortType type, bool forceSort)
    {
        if (_sortMailContactType == type && !forceSort)
            return mailContacts;
        _sortMailContactType = type;
        Watchdog.SetTimer("Sort  Mail Contacts Start - " + _sortMailContactType);
        switch (type)
        {
            case SortType.ATTRIBUTE:
                // Weights 32 down to 1: card attribute, then monsterId ascending, then real
                // buddies, friends and same-guild members first, then uid ascending.
                mailContacts.Sort((x, y) => 32 * x.helperCard.attribute.CompareTo(y.helperCard.attribute) + 16 * x.helperCard.monsterId.CompareTo(y.helperCard.monsterId) + 8 * y.isRealBuddy.CompareTo(x.isRealBuddy) + 4 * y.isFriend.CompareTo(x.isFriend) + 2 * y.isSameGuild.CompareTo(x.isSameGuild) + x.uid.CompareTo(y.uid));
                break;
            case SortType.ATTACK:
            case SortType.HP:
            case SortType.RECOVER:
            case SortType.LEVEL:
            case SortType.LAST_ONLINE:
                // SortFriends orders these by the helper card's stat or by last login, highest
                // first, and breaks ties by uid.
                SortFriends(mailContacts, type);
                break;
            case SortType.MAILBOX_FRIENDS_FIRST:
                // Real buddies first, then friends, then same-guild members, then card attribute,
                // monster id and uid ascending.
                mailContacts.Sort((x, y) => 32 * y.isRealBuddy.CompareTo(x.isRealBuddy) + 16 * y.isFriend.CompareTo(x.isFriend) + 8 * y.isSameGuild.CompareTo(x.isSameGuild) + 4 * x.helperCard.attribute.CompareTo(y.helperCard.attribute) + 2 * x.helperCard.monsterId.CompareTo(y.helperCard.monsterId) + x.uid.CompareTo(y.uid));
                break;
            case SortType.MAILBOX_GUILD_MEMBERS_FIRST:
                // Same keys as the case above, but same-guild members lead, ahead of real buddies
                // and friends.
                mailContacts.Sort((x, y) => 32 * y.isSameGuild.CompareTo(x.isSameGuild) + 16 * y.isRealBuddy.CompareTo(x.isRealBuddy) + 8 * y.isFriend.CompareTo(x.isFriend) + 4 * x.helperCard.attribute.CompareTo(y.helperCard.attribute) + 2 * x.helperCard.monsterId.CompareTo(y.helperCard.monsterId) + x.uid.CompareTo(y.uid));
                break;
            default:
                // Any other type also goes to SortFriends, which returns without sorting for types
                // it does not handle; the type is cached all the same.
                SortFriends(mailContacts, type);
                break;
        }
        // Uses the same key as SetTimer above, since both are built from _sortMailContactType.
        Watchdog.ReadTimer("Sort  Mail Contacts Start - " + _sortMailContactType);
        return mailContacts;
    }

    /// <summary>
    /// Takes the mission progress list from runtimeData and sorts it with
    /// PlayerMissionProgressComparer on every call; unlike the sorts above, it has no cache and no
    /// forceSort.
    /// </summary>
    public static List<PlayerMissionProgressController.MissionProgressWithPayload> SortPlayerMissionProgress(PlayerMissionProgressController playerMissionProgressController)
    {
        List<PlayerMissionProgressController.MissionProgressWithPayload> withPayloadList = Game.runtimeData.playerMissionProgress.getPlayerMissionProgressList();
        withPayloadList.Sort(new PlayerMissionProgressController.PlayerMissionProgressComparer());
        return withPayloadList;
    }
}
