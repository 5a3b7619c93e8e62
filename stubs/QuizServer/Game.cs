// quiz_game.php: the questions, answers, end and revenge of a duel between two users, live (opened by
// quiz_connect's join_game) or by invitation (create_invite_game); the duels themselves, shared with Connect.cs.
using System.Collections.Specialized;

public static partial class Scripts
{
    // every duel has 4 rounds of 4 questions (the client's Get_Runde divides by anz_runden, so keep both equal)
    public const int Duel_Rounds = 4, Duel_PerRound = 4, Duel_N = Duel_Rounds * Duel_PerRound;

    public class Duel
    {
        public int Id;
        public bool Invite;
        public int[] Ids = new int[2];          // user ids: [0] host (p1, file a1), [1] client (p2, file a2)
        public int[] Fragen;                    // lines of Questions; a live duel has none until the host's create_game
        public int[][] A = { Duel_Empty(), Duel_Empty() };   // per question: -1 unanswered, 0 wrong, >0 points
        public int[] Status = new int[2];       // live: 0 waiting, 1 playing, 3 cancelled
        public int[] Revenge = new int[2];      // live finale: 0 not there, 1 there, 2 wants revenge
        public bool[] NewGame = new bool[2];    // the revenge duel started and this player has not been told yet
        public bool[] Seen = new bool[2];       // invitation: this player has seen the finale
        public bool Over;                       // ended, and counted in both players' stats
    }

    public static List<Duel> Duels = new List<Duel>();
    static int Duel_NextId = 1;
    static Random Duel_Rnd = new Random(1);

    public static string quiz_game(NameValueCollection q)
    {
        Duel g = Duel_Find(q["game_id"]);
        int side = g == null ? -1 : Array.IndexOf(g.Ids, Duel_Int(q["user_id"]));
        switch (q["mode"])
        {
            // host_id=&client_id=&game_typ=&lang=&kat= (polled by the host until answered)
            case "create_game":
                g = Duel_Live(q["host_id"], q["client_id"]);
                if (g == null) return "error=1";
                if (g.Fragen == null) Duel_Start(g);
                return "ok=1&game_id=" + g.Id + Duel_Block(g) + Duel_Players(g);

            // invitation: game_id=&game_typ=2; live client: host_id=&client_id= (polled; count=0 until create_game)
            case "get_questions":
                if (q["game_id"] != null) return g == null ? "error=1" : "ok=1&game_id=" + g.Id + Duel_Block(g);
                g = Duel_Live(q["host_id"], q["client_id"]);
                if (g == null || g.Fragen == null) return "ok=1&count=0";
                return "ok=1&game_id=" + g.Id + Duel_Block(g) + Duel_Players(g);

            case "get_player_names":
                User h = Duel_User(Duel_Int(q["host_id"])), c = Duel_User(Duel_Int(q["client_id"]));
                return "ok=1&host_name=" + h.Name + "&host_avatar=" + h.Avatar + "&host_avm=" + h.AvatarMode + "&host_avp=" + h.AvatarPhoto
                     + "&client_name=" + c.Name + "&client_avatar=" + c.Avatar + "&client_avm=" + c.AvatarMode + "&client_avp=" + c.AvatarPhoto;

            // file=a1|a2&game_id=&akt_frage=<0-based>&answer_string=<points, 0 = wrong>
            case "send_answer":
                side = q["file"] == "a2" ? 1 : 0;
                int i = Duel_Int(q["akt_frage"]);
                if (g == null || g.Fragen == null || i < 0 || i >= Duel_N) return "error=1";
                g.A[side][i] = Math.Max(0, Duel_Int(q["answer_string"]));
                if (g.Status[side] == 0) g.Status[side] = 1;
                if (!g.Over && Duel_Full(g.A[0]) && Duel_Full(g.A[1])) Duel_End(g);
                return "ok=1" + Duel_State(g);

            // live, polled on the round and finale screens; finale=1 once the duel is over
            case "get_game_status":
                if (g == null || g.Fragen == null) return "error=1";
                return "ok=1" + Duel_State(g) + "&host_score=" + Duel_Score(g.A[0]) + "&client_score=" + Duel_Score(g.A[1])
                     + "&finale=" + (g.Over ? 1 : 0);

            // live finale, polled every second: revenge_action=0 (here) | 2 (wants revenge); both 2 -> new questions
            case "check_revenge":
                if (side < 0) return "error=1";
                if (!g.NewGame[side] && g.Over)
                {
                    g.Revenge[side] = Math.Max(g.Revenge[side], q["revenge_action"] == "2" ? 2 : 1);
                    if (g.Revenge[0] == 2 && g.Revenge[1] == 2)
                    {
                        Duel_Start(g);
                        g.NewGame = new[] { true, true };
                    }
                }
                if (!g.NewGame[side]) return "ok=1&other_status=" + g.Revenge[1 - side];
                g.NewGame[side] = false;
                return "ok=1&other_status=" + g.Revenge[1 - side] + "&neu_start=true" + Duel_Block(g);

            case "cancel_game":
                if (side < 0) return "error=1";
                Duel_Cancel(g, side);
                return "ok=1";

            // invitation finale left: hidden for this player (status 9), gone when both have seen it
            case "see_finale":
                if (side < 0) return "error=1";
                if (g.Over) g.Seen[side] = true;
                if (g.Seen[0] && g.Seen[1]) Duels.Remove(g);
                return "ok=1";

            // host_id=&client_name=: error=1 no such opponent, error=2 an unfinished invitation between the two exists
            case "create_invite_game":
                User host = FindUser(Duel_Int(q["host_id"])), other = FindUser(q["client_name"] ?? "");
                if (host == null || other == null || other == host) return "error=1";
                if (Duels.Any(d => d.Invite && !d.Over && d.Ids.Contains(host.Id) && d.Ids.Contains(other.Id))) return "error=2";
                g = new Duel { Id = Duel_NextId++, Invite = true, Ids = new[] { host.Id, other.Id } };
                Duel_Start(g);
                Duels.Add(g);
                return "ok=1";

            case "delete_invite_game":
                if (g == null || !g.Invite) return "error=1";
                Duels.Remove(g);
                return "ok=1";
        }
        return "error=99";
    }

    public static int[] Duel_Empty()
    {
        return Enumerable.Repeat(-1, Duel_N).ToArray();
    }

    static int Duel_Int(string s)
    {
        return int.TryParse(s, out int n) ? n : -1;
    }

    static Duel Duel_Find(string id)
    {
        return Duels.Find(d => d.Id == Duel_Int(id));
    }

    // a user by id, or an empty one (no name, the default avatar)
    static User Duel_User(int id)
    {
        return FindUser(id) ?? new User();
    }

    // the running live duel of this host and client
    static Duel Duel_Live(string host, string client)
    {
        return Duels.FindLast(d => !d.Invite && !d.Over && d.Ids[0] == Duel_Int(host) && d.Ids[1] == Duel_Int(client));
    }

    // new questions, nothing answered (a new duel or a revenge)
    static void Duel_Start(Duel g)
    {
        int n = Questions.Count;
        g.Fragen = Enumerable.Range(0, Math.Max(n, Duel_N)).Select(k => k % n).OrderBy(k => Duel_Rnd.Next()).Take(Duel_N).ToArray();
        g.A = new[] { Duel_Empty(), Duel_Empty() };
        g.Status = new int[2];
        g.Revenge = new int[2];
        g.Over = false;
    }

    // &count=&anz_runden=&fragen_pro_runde=&frage<i>=question;right;wrong;wrong;wrong (the client puts the right one anywhere)
    static string Duel_Block(Duel g)
    {
        return "&count=" + Duel_N + "&anz_runden=" + Duel_Rounds + "&fragen_pro_runde=" + Duel_PerRound + Frage_Keys(g.Fragen);
    }

    static string Duel_Players(Duel g)
    {
        User h = Duel_User(g.Ids[0]), c = Duel_User(g.Ids[1]);
        return "&host_name=" + h.Name + "&client_name=" + c.Name
             + "&p1av=" + h.Avatar + "&p1_avm=" + h.AvatarMode + "&p1_avp=" + h.AvatarPhoto
             + "&p2av=" + c.Avatar + "&p2_avm=" + c.AvatarMode + "&p2_avp=" + c.AvatarPhoto;
    }

    static string Duel_State(Duel g)
    {
        return "&host_string=" + string.Join(";", g.A[0]) + "&client_string=" + string.Join(";", g.A[1])
             + "&host_status=" + g.Status[0] + "&client_status=" + g.Status[1];
    }

    static bool Duel_Full(int[] a)
    {
        return a.All(x => x >= 0);
    }

    static int Duel_Correct(int[] a)
    {
        return a.Count(x => x > 0);
    }

    static int Duel_Score(int[] a)
    {
        return a.Where(x => x > 0).Sum();
    }

    // both answered everything: more correct answers wins; Correct/Wrong are counted per answer by quiz_user (send_stat)
    static void Duel_End(Duel g)
    {
        for (int s = 0; s < 2; s++)
        {
            User u = FindUser(g.Ids[s]);
            if (u == null) continue;
            int mine = Duel_Correct(g.A[s]), theirs = Duel_Correct(g.A[1 - s]);
            if (mine > theirs) u.Won++;
            else if (mine < theirs) u.Lost++;
            else u.Drawn++;
            if (mine == Duel_N) u.Perfect++;
            u.Best = Math.Max(u.Best, Duel_Score(g.A[s]));
        }
        g.Over = true;
    }

    // a player leaves a running live duel: it ends, counted as his cancel and the other's win
    static void Duel_Cancel(Duel g, int side)
    {
        if (g.Over) return;
        g.Status[side] = 3;
        User quitter = FindUser(g.Ids[side]), other = FindUser(g.Ids[1 - side]);
        if (quitter != null) quitter.Cancel++;
        if (other != null)
        {
            other.Won++;
            other.Best = Math.Max(other.Best, Duel_Score(g.A[1 - side]));
        }
        g.Over = true;
    }
}
