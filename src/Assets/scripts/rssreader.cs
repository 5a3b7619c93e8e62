// Typ des (nie benutzten) Feldes ARSS.rdr; ARSS liest die Feeds selbst.
public class rssreader {
}
