using System;
using System.Collections.Generic;
using TOS;

/// <summary>
/// The rest of Game: the data the client holds while it runs and the helpers its sorts call.
/// </summary>
public partial class Game
{
    public static RuntimeData runtimeData = new RuntimeData();
    public static bool tutorialMode;

    // Unset until the first call of each sort, so that first call always sorts.
    static SortType? _sortInventoryType;
    static SortCardsFor? _sortInventoryPurpose;
    static SortType? _sortRuneInventoryType;
    static SortCardsFor? _sortRuneInventoryPurpose;
    static SortType? _sortGalleryType;
    static SortType? _sortMerchandiseType;
    static SortType? _sortMailContactType;

    /// <summary>
    /// Orders the list in place by the helper card's attack, hp, recover or level, highest first,
    /// or by last login, most recent first; uid breaks ties. Any other type leaves the order as
    /// it is.
    /// </summary>
    public static void SortFriends(List<Helper> friends, SortType type)
    {
        Comparison<Helper> order;
        switch (type)
        {
            case SortType.ATTACK: order = (x, y) => y.helperCard.attack.CompareTo(x.helperCard.attack); break;
            case SortType.HP: order = (x, y) => y.helperCard.hp.CompareTo(x.helperCard.hp); break;
            case SortType.RECOVER: order = (x, y) => y.helperCard.recover.CompareTo(x.helperCard.recover); break;
            case SortType.LEVEL: order = (x, y) => y.helperCard.level.CompareTo(x.helperCard.level); break;
            case SortType.LAST_ONLINE: order = (x, y) => y.lastlogin.CompareTo(x.lastlogin); break;
            default: return;
        }
        _SortThenByUid(friends, order);
    }

    static void _SortThenByUid(List<Helper> helpers, Comparison<Helper> order)
    {
        helpers.Sort((x, y) =>
        {
            int result = order(x, y);
            return result != 0 ? result : x.uid.CompareTo(y.uid);
        });
    }

    /// <summary>
    /// Orders user.guild.members: LAST_ONLINE by last login, most recent first; DONATE_COIN,
    /// GUILD_EVENT_POINT and GUILD_WAR_COMPLETED by the member's figure, highest first; ATTRIBUTE by
    /// card attribute, then monster id. uid breaks ties.
    /// </summary>
    public static void SortGuildMembers(SortType type)
    {
        Comparison<Helper> order;
        switch (type)
        {
            case SortType.DONATE_COIN: order = (x, y) => y.guild.donateCoin.CompareTo(x.guild.donateCoin); break;
            case SortType.GUILD_EVENT_POINT: order = (x, y) => y.guild.eventPoint.CompareTo(x.guild.eventPoint); break;
            case SortType.GUILD_WAR_COMPLETED: order = (x, y) => y.guild.warCompleted.CompareTo(x.guild.warCompleted); break;
            case SortType.ATTRIBUTE:
                order = (x, y) => 2 * x.helperCard.attribute.CompareTo(y.helperCard.attribute) + x.helperCard.monsterId.CompareTo(y.helperCard.monsterId);
                break;
            default: order = (x, y) => y.lastlogin.CompareTo(x.lastlogin); break;
        }
        _SortThenByUid(runtimeData.user.guild.members, order);
    }

    /// <summary>
    /// The guild's members in the order of the last SortGuildMembers.
    /// </summary>
    public static List<Helper> GetFilteredGuildMember()
    {
        return new List<Helper>(runtimeData.user.guild.members);
    }

    /// <summary>
    /// Sends a friend request; the server answers an error code when it refuses.
    /// </summary>
    public static void SendFriendRequest(int uid, Action onSuccess, Action<int> onError)
    {
        GameServer.Answer answer = GameServer.SendFriendRequest(uid);
        if (answer.ok)
            onSuccess();
        else
            onError(answer.errorCode);
    }

    /// <summary>
    /// Buys count of the merchandise with soul, then gives the reward where the player's data
    /// holds it: RECOVERY fills the stamina, MULTIPLAY_STAMINA the multiplay stamina, a card reward
    /// adds the new cards. A refused purchase runs onExpired; onFail is for a request that does not
    /// reach the server.
    /// </summary>
    public static void PurchaseMerchandise(int merchandiseID, Action<int, List<int>> onSuccess, Action onExpired, Action onFail, int count)
    {
        GameServer.Answer answer = GameServer.PurchaseMerchandise(merchandiseID, count);
        if (!answer.ok)
        {
            onExpired();
            return;
        }
        User user = runtimeData.user;
        Merchandise merchandise = runtimeData.merchandises.Find(m => m.merchandiseID == merchandiseID);
        user.soul -= answer.soulCost;
        merchandise.remaining -= count;
        if (merchandise.merchandiseType == RewardType.RECOVERY)
            user.currentStamina = user.maxStamina;
        if (merchandise.merchandiseType == RewardType.MULTIPLAY_STAMINA)
            user.currentMultiplayStamina = user.maxMultiplayStamina;
        user.cardIds.AddRange(answer.cardIds);
        onSuccess(answer.cardCompensated, answer.cardIds);
    }

    /// <summary>
    /// Refreshes runtimeData.merchandises from the server's list; onFail is for a request that
    /// does not reach the server.
    /// </summary>
    public static void GetMerchandiseList(Action onSuccess, Action onFail)
    {
        runtimeData.merchandises = GameServer.GetMerchandiseList();
        onSuccess();
    }

    /// <summary>
    /// The guild's requests: each asks the server, applies its answer to runtimeData, then calls
    /// back.
    /// </summary>
    public static class GuildSystem
    {
        static Helper _Member(int uid)
        {
            return runtimeData.user.guild.members.Find(member => member.uid == uid);
        }

        /// <summary>
        /// Without the penalty flag the server may answer with a coin cost instead of kicking.
        /// </summary>
        public static void KickMember(Helper member, bool isAcceptPenalty, Action onSuccess, Action<int> onPenaltyRequired, Action onFail)
        {
            GameServer.Answer answer = GameServer.KickMember(member.uid, isAcceptPenalty);
            if (!answer.ok)
            {
                onFail();
                return;
            }
            if (answer.coinCost > 0)
            {
                onPenaltyRequired(answer.coinCost);
                return;
            }
            runtimeData.user.guild.members.RemoveAll(m => m.uid == member.uid);
            runtimeData.user.guild.committeeUids.Remove(member.uid);
            onSuccess();
        }

        public static void SetAccessLevel(int uid, Guild.AccessLevel level, Action onSuccess, Action onFail = null)
        {
            if (!GameServer.SetAccessLevel(uid, level).ok)
            {
                if (onFail != null)
                    onFail();
                return;
            }
            Helper member = _Member(uid);
            member.isGuildCommittee = level == Guild.AccessLevel.SUB_LEADER;
            runtimeData.user.guild.committeeUids.Remove(uid);
            if (member.isGuildCommittee)
                runtimeData.user.guild.committeeUids.Add(uid);
            onSuccess();
        }

        /// <summary>
        /// Gives a committee member the kick right.
        /// </summary>
        public static void ReleaseRights(int uid, Action onSuccess, Action onFail)
        {
            _SetKickRight(uid, true, onSuccess, onFail);
        }

        /// <summary>
        /// Takes the kick right from a committee member.
        /// </summary>
        public static void RevokeRights(int uid, Action onSuccess, Action onFail)
        {
            _SetKickRight(uid, false, onSuccess, onFail);
        }

        static void _SetKickRight(int uid, bool kickMember, Action onSuccess, Action onFail)
        {
            if (!GameServer.SetKickRight(uid, kickMember).ok)
            {
                onFail();
                return;
            }
            _Member(uid).guildPermission.kickMember = kickMember;
            onSuccess();
        }
    }
}
