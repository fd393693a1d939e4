// Stand-in for the game's server, which is not part of this code. It answers the client's
// requests as the server would, deciding from the player's data (Game.runtimeData), and changes
// nothing itself: the client applies each answer.
//
// Its rules:
// - A guild request about a uid that is not in the player's guild is refused.
// - Kick: without the penalty flag, a member who shares event score with the guild
//   (nonRootScore > 0) is not kicked; the answer is a coin cost of 10 coins per shared point, and
//   the client may resend with the flag. With the flag, or with no shared score, the kick goes
//   through.
// - A second friend request to the same uid is refused with ERROR_ALREADY_REQUESTED.
// - A purchase of a merchandise that the player's list no longer holds, of more than its stock
//   (remaining), or whose price (requireValue times the count) is beyond the player's soul is
//   refused. Otherwise the answer is the soul to pay and, for a card reward (CARD, INVENTORY), the
//   ids of the count new cards, numbered on from the player's highest card id. It compensates no
//   card.
// - The merchandise list holds the player's listed merchandises that have stock left.
using System.Collections.Generic;
using System.Linq;
using TOS;

public static class GameServer
{
    public const int ERROR_ALREADY_REQUESTED = 1;
    public const int COINS_PER_SHARED_POINT = 10;

    public class Answer
    {
        public bool ok;
        public int errorCode;
        public int coinCost;
        public int soulCost;
        public int cardCompensated;
        public List<int> cardIds = new List<int>();
    }

    static readonly HashSet<int> _friendRequestsSent = new HashSet<int>();

    static Answer _Ok() { return new Answer { ok = true }; }
    static Answer _Refused(int errorCode = 0) { return new Answer { ok = false, errorCode = errorCode }; }

    static Helper _GuildMember(int uid)
    {
        return Game.runtimeData.user.guild.members.Find(member => member.uid == uid);
    }

    public static Answer KickMember(int uid, bool isAcceptPenalty)
    {
        Helper member = _GuildMember(uid);
        if (member == null)
            return _Refused();
        if (!isAcceptPenalty && member.guild.nonRootScore > 0)
            return new Answer { ok = true, coinCost = member.guild.nonRootScore * COINS_PER_SHARED_POINT };
        return _Ok();
    }

    public static Answer SetAccessLevel(int uid, Guild.AccessLevel level)
    {
        return _GuildMember(uid) == null ? _Refused() : _Ok();
    }

    public static Answer SetKickRight(int uid, bool kickMember)
    {
        return _GuildMember(uid) == null ? _Refused() : _Ok();
    }

    public static Answer SendFriendRequest(int uid)
    {
        if (!_friendRequestsSent.Add(uid))
            return _Refused(ERROR_ALREADY_REQUESTED);
        return _Ok();
    }

    public static Answer PurchaseMerchandise(int merchandiseID, int count)
    {
        User user = Game.runtimeData.user;
        Merchandise merchandise = Game.runtimeData.merchandises.Find(m => m.merchandiseID == merchandiseID);
        if (merchandise == null || count > merchandise.remaining)
            return _Refused();
        var answer = new Answer { ok = true, soulCost = int.Parse(merchandise.requireValue) * count };
        if (user.soul < answer.soulCost)
            return _Refused();
        if (merchandise.merchandiseType == RewardType.CARD || merchandise.merchandiseType == RewardType.INVENTORY)
        {
            int lastId = user.cardIds.DefaultIfEmpty().Max();
            for (int i = 1; i <= count; i++)
                answer.cardIds.Add(lastId + i);
        }
        return answer;
    }

    public static List<Merchandise> GetMerchandiseList()
    {
        return Game.runtimeData.merchandises.FindAll(m => m.remaining > 0);
    }
}
