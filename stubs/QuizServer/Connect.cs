// quiz_connect.php: finding a partner for a live duel (hosts waiting, joining) and the list of invitation duels.
using System.Collections.Specialized;

public static partial class Scripts
{
    public static List<int> Duel_Waiting = new List<int>();   // live hosts polling start_game, not yet joined

    public static string quiz_connect(NameValueCollection q)
    {
        int uid = Duel_Int(q["user_id"]);
        if (FindUser(uid) == null) return "error=1";
        string r;
        switch (q["mode"])
        {
            // user_id=&user_name=: entering or leaving a live-duel screen; no longer waiting, out of any live duel
            case "reset_user":
                Duel_Leave(uid);
                return "ok=1";

            // user_id=&user_name= (polled by a host): waiting, until a partner joined -> start_game=true&client_id=
            // (a late poll from a player already in a live duel changes nothing)
            case "start_game":
                Duel g = Duels.FindLast(d => !d.Invite && !d.Over && d.Ids.Contains(uid));
                if (g != null && g.Ids[0] == uid && g.Fragen == null) return "ok=1&start_game=true&client_id=" + g.Ids[1];
                if (g == null && !Duel_Waiting.Contains(uid)) Duel_Waiting.Add(uid);
                return "ok=1";

            // user_id=: the waiting hosts but oneself
            case "list_games":
                List<User> hosts = Duel_Waiting.Where(id => id != uid).Select(id => FindUser(id)).Where(h => h != null).ToList();
                r = "ok=1&count=" + hosts.Count;
                for (int i = 0; i < hosts.Count; i++)
                    r += "&file" + i + "=" + hosts[i].Id + "&user" + i + "=" + hosts[i].Name + "&avatar" + i + "=" + hosts[i].Avatar;
                return r;

            // select_game=<host id>&user_id=: error=10 when that host is no longer waiting
            case "join_game":
                int host = Duel_Int(q["select_game"]);
                if (host == uid || !Duel_Waiting.Contains(host)) return "error=10";
                Duel_Leave(host);
                Duel_Leave(uid);
                Duels.Add(new Duel { Id = Duel_NextId++, Ids = new[] { host, uid } });
                return "ok=1&host_id=" + host;

            // user_id=&user_name=: the user's invitation duels; status: a digit per player (p1, p2):
            // 0 still playing, 1 all answered, 9 finale seen (the client then hides it)
            case "list_invitation_games":
                List<Duel> list = Duels.Where(d => d.Invite && d.Ids.Contains(uid)).ToList();
                r = "ok=1&anz_runden=" + Duel_Rounds + "&fragen_pro_runde=" + Duel_PerRound + "&count=" + list.Count;
                for (int i = 0; i < list.Count; i++)
                {
                    Duel d = list[i];
                    User p1 = Duel_User(d.Ids[0]), p2 = Duel_User(d.Ids[1]);
                    r += "&id_" + i + "=" + d.Id + "&p1_" + i + "=" + p1.Id + "&p2_" + i + "=" + p2.Id
                       + "&p1n_" + i + "=" + p1.Name + "&p2n_" + i + "=" + p2.Name
                       + "&p1av_" + i + "=" + p1.Avatar + "&p2av_" + i + "=" + p2.Avatar
                       + "&p1avm_" + i + "=" + p1.AvatarMode + "&p2avm_" + i + "=" + p2.AvatarMode
                       + "&p1avp_" + i + "=" + p1.AvatarPhoto + "&p2avp_" + i + "=" + p2.AvatarPhoto
                       + "&p1a_" + i + "=" + string.Join(";", d.A[0]) + "&p2a_" + i + "=" + string.Join(";", d.A[1])
                       + "&status_" + i + "=" + Duel_Flag(d, 0) + Duel_Flag(d, 1);
                }
                return r;
        }
        return "error=99";
    }

    // the user is in no live duel any more: not waiting; one not started yet is dropped, a running one cancelled
    static void Duel_Leave(int uid)
    {
        Duel_Waiting.Remove(uid);
        foreach (Duel g in Duels.Where(d => !d.Invite && !d.Over && d.Ids.Contains(uid)).ToList())
        {
            if (g.Fragen == null) Duels.Remove(g);
            else Duel_Cancel(g, Array.IndexOf(g.Ids, uid));
        }
    }

    static char Duel_Flag(Duel d, int side)
    {
        return d.Seen[side] ? '9' : Duel_Full(d.A[side]) ? '1' : '0';
    }
}
