// Stand-in for the game's online highscore server, which can't be had here. It serves the two pages
// that HighscoreDB (src/Score.cs) posts its forms to, on this machine only:
//   newscore.php       TableName, ModeID, Name, Info, Score, Hash: stores the score when Hash is the
//                      MD5 hex of Name+Info+Score+"HASH_SALT_PLACEHOLDER", as sendScore computes it.
//   requestscores.php  TableName, ModeID, Format: "SERVER_" and at most Format rows, best score first,
//                      name_COL_info_COL_score_COL_rank joined by _ROW_, as parseToHighscoreTable reads.
// Scores are kept in a text file, a line each: TableName, ModeID, Name, Info, Score separated by tabs.
// Usage: HighscoreServer [address, default http://127.0.0.1:8080/score/] [file, default highscores.txt]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/score/";
string file = args.Length > 1 ? args[1] : "highscores.txt";
var scores = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToList() : new List<string[]>();

var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Highscore server at " + prefix + ", scores in " + file);
while (true)
{
    var context = listener.GetContext();
    var form = new Dictionary<string, string>();
    foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
    {
        string[] parts = pair.Split('=', 2);
        form[parts[0]] = WebUtility.UrlDecode(parts.Length > 1 ? parts[1] : "");
    }
    string page = context.Request.Url.AbsolutePath.Substring(context.Request.Url.AbsolutePath.LastIndexOf('/') + 1);
    string answer;
    if (page == "newscore.php")
        answer = NewScore(form);
    else if (page == "requestscores.php")
        answer = RequestScores(form);
    else
    {
        context.Response.StatusCode = 404;
        answer = "No such page";
    }
    byte[] body = Encoding.UTF8.GetBytes(answer);
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}

string NewScore(Dictionary<string, string> form)
{
    string name = form.GetValueOrDefault("Name", ""), info = form.GetValueOrDefault("Info", ""), score = form.GetValueOrDefault("Score", "");
    string hash = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(name + info + score + "HASH_SALT_PLACEHOLDER"))).ToLowerInvariant();
    if (!int.TryParse(score, out _) || hash != form.GetValueOrDefault("Hash", ""))
        return "ERROR: score refused";
    string[] row = { form.GetValueOrDefault("TableName", ""), form.GetValueOrDefault("ModeID", ""), name, info, score };
    scores.Add(row);
    File.AppendAllLines(file, new[] { string.Join('\t', row) });
    return "OK";
}

string RequestScores(Dictionary<string, string> form)
{
    int.TryParse(form.GetValueOrDefault("Format", "0"), out int count);
    var rows = scores.Where(s => s[0] == form.GetValueOrDefault("TableName", "") && s[1] == form.GetValueOrDefault("ModeID", ""))
        .OrderByDescending(s => int.Parse(s[4])).Take(count)
        .Select((s, i) => s[2] + "_COL_" + s[3] + "_COL_" + s[4] + "_COL_" + (i + 1));
    return "SERVER_" + string.Join("_ROW_", rows);
}
