/*
 * Loads, sorts and draws a 15-row highscore list, either from a remote server or from a local text
 * file. HighscoreDB POSTs form data to the server and parses a delimited reply into a
 * HighscoreTable. Score pulls the name, score and wave arrays from that table in Init, inserts the
 * player's result in checkHighscore, and can round-trip all four arrays through a sectioned text
 * file. Score's Update records keyboard and pad state so that release-edge checks work, and Draw
 * lays the rows out in three columns.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using System.IO;
using System.Text.RegularExpressions;


using System.Linq;
using System.Net;
using System.Text;
using System.Security.Cryptography;

namespace BAH
{
    public class HighscoreDB
    {
        /// <summary>
        /// Reflects only the outcome of the latest webPost; parseToHighscoreTable reads it to
        /// decide whether to parse anything at all.
        /// </summary>
        public bool Connected = true;
        /// <summary>
        /// Sends the string as a URL-encoded form body and returns the whole response text, or null
        /// on any exception, setting Connected to match.
        /// </summary>
        private string webPost(string _URI, string _postString)
        {
            System.IO.Stream _requestStream = null;
            StreamReader _sr = null;
            WebResponse _response = null;
            string _resultString = null;
            WebRequest _req = WebRequest.Create(_URI);
            _req.Method = "POST";
            byte[] _rawPostData = Encoding.UTF8.GetBytes(_postString);

            // set content type so php can get the POST
            _req.ContentType = "application/x-www-form-urlencoded";
            //set content length to length of postData
            _req.ContentLength = _rawPostData.Length;

            // If unable to connect to server, catch exception and set Connected to false. return null from this method
            try
            {
                // open up a stream to the server
                _requestStream = _req.GetRequestStream();
                // write POST data as bytes
                _requestStream.Write(_rawPostData, 0, _rawPostData.Length);
                _requestStream.Close();
                _response = _req.GetResponse();
                // The cast assumes an HTTP URI; a WebResponse of another type makes this throw,
                // and the catch treats that as no connection.
                System.Console.WriteLine(((HttpWebResponse)_response).StatusDescription);
                // The request-stream variable is reused to hold the response stream, which lets
                // the catch block close whichever stream is open.
                _requestStream = _response.GetResponseStream();
                _sr = new StreamReader(_requestStream);
                _resultString = _sr.ReadToEnd();
                Connected = true;

                if (_sr != null)
                    _sr.Close();
                if (_requestStream != null)
                    _requestStream.Close();
                if (_response != null)
                    _response.Close();
                return _resultString;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("No connection: " + e);
                Connected = false;
                // For HTTP error statuses the response hangs off the WebException, so it is
                // fetched here only to be closed.
                if (e is WebException && _response == null)
                    _response = ((WebException)e).Response;
                if (_requestStream != null)
                    _requestStream.Close();
                if (_response != null)
                    _response.Close();
                return null;
            }
        }
        /// <summary>
        /// Always returns 15 rows; rows that are missing, blank or malformed keep empty names and
        /// infos and zero scores, and their ranks stay null unless the blank branch sets them.
        /// </summary>
        private HighscoreTable parseToHighscoreTable(string tableString)
        {
            string[] _ranks = new string[15];
            string[] _names = Enumerable.Repeat("", 15).ToArray();
            string[] _infos = Enumerable.Repeat("", 15).ToArray();
            int[] _scores = new int[15];

            // When the last post failed, tableString is null, so this guard is what keeps the Trim
            // calls below from running on it.
            if (Connected)
            {
                // The reply must start with SERVER_; anything else yields the all-empty table.
                if (tableString.Trim().Length < "SERVER_".Length || !tableString.Trim().Substring(0, "SERVER_".Length).Equals("SERVER_"))
                    return new HighscoreTable(_ranks, _names, _infos, _scores);
                string _analyzeString = tableString.Trim().Substring("SERVER_".Length);
                // split table into rows
                string[] _rows = Regex.Split(_analyzeString, "_ROW_");
               
                // split each row into columns
                // start fill the arrays
                for (int i = 0; i < 15; ++i)
                {
                    // Any rows past the fifteenth are ignored.
                    if (_rows.Length > i && _rows[i].Trim() != "")
                    {
                        string[] _cols = Regex.Split(_rows[i], "_COL_");
                        // Column order is name, info, score, rank; a row whose column count is not
                        // exactly 4 is skipped and keeps its defaults.
                        if (_cols.Length == 4)
                        {
                            _names[i] = _cols[0].Trim();
                            _infos[i] = _cols[1].Trim();
                            // int.Parse throws FormatException on a non-numeric score column, and
                            // nothing in this method catches it.
                            _scores[i] = int.Parse(_cols[2]);
                            _ranks[i] = _cols[3];
                        }
                    }
                    else
                    {
                        _names[i] = "";
                        _infos[i] = "";
                        _scores[i] = 0;
                        _ranks[i] = "";
                    }
                }
            }
            
            return new HighscoreTable(_ranks, _names, _infos, _scores);
        }
        /// <summary>
        /// Returns the MD5 digest of the string's ASCII bytes as 32 lowercase hex characters, two
        /// per byte.
        /// </summary>
        private string hashString(string _value)
        {
            MD5CryptoServiceProvider _md5 = new MD5CryptoServiceProvider();
            byte[] _hashInput = System.Text.Encoding.ASCII.GetBytes(_value);
            _hashInput = _md5.ComputeHash(_hashInput);
            string _hashOutput = "";
            for (int i = 0; i < _hashInput.Length; ++i)
                _hashOutput += _hashInput[i].ToString("x2").ToLower();
            return _hashOutput;
        }

        public string sendScore(string tablename, string modeid, string name, string info, int score)
        {
            // The hash is computed over the raw name and info, not the escaped forms sent in the
            // body, followed by the score digits and a fixed suffix.
            string _hashInput = name + info + score + "HASH_SALT_PLACEHOLDER";
            string _postString = "TableName=" + tablename +
                                 "&ModeID=" + modeid +
                                 "&Name=" + Uri.EscapeDataString(name) +
                                 "&Info=" + Uri.EscapeDataString(info) +
                                 "&Score=" + score +
                                 "&Hash=" + hashString(_hashInput);


            // Returns null when the server cannot be reached; otherwise returns the reply with
            // surrounding whitespace removed.
            string _resultString = webPost(Settings.HighscoreServer + "newscore.php", _postString);

            if (_resultString == null)
                return null;
            return _resultString.Trim();
        }
        public HighscoreTable getScores(string tablename, string modeid, int listLength)
        {
            // Table name and mode are not escaped, so they must already be form-safe; Format
            // carries the requested list length, but parsing still yields 15 rows.
            string _postString = "TableName=" + tablename +
                                 "&ModeID=" + modeid +
                                 "&Format=" + listLength;

            return parseToHighscoreTable(webPost(Settings.HighscoreServer + "requestscores.php", _postString));
        }
    }


    public class HighscoreTable
    {
        /// <summary>
        /// The initializers are replaced by the constructor's arguments, so the table holds and
        /// hands out the caller's own array references.
        /// </summary>
        private string[] ranks = new string[15];
        private string[] names = new string[15];
        private string[] infos = new string[15];
        private int[] scores = new int[15];

        public HighscoreTable(string[] ranks, string[] names, string[] infos, int[] scores)
        {
            this.ranks = ranks;
            this.names = names;
            this.infos = infos;
            this.scores = scores;
        }

        public void PrintScore(int listlength)
        {
            // Capped at 15; a value above the array length passed in would still index out of
            // range.
            if (listlength > 15)
                listlength = 15;
            for (int i = 0; i < listlength; ++i)
                System.Console.WriteLine(ranks[i] + " " + names[i] + " " + infos[i] + " " + scores[i]);
        }

        //Getters

        public string[] GetRanks()
        {
            return ranks;
        }

        public string[] GetNames()
        {
            return names;
        }

        public string[] GetInfo()
        {
            return infos;
        }

        public int[] GetScores()
        {
            return scores;
        }
    }


    public class Score
    {
        /// <summary>
        /// Previous-frame states feed the release-edge checks, so Update must store them at its
        /// end.
        /// </summary>
        KeyboardState keyboard, prevKeyboard;
        GamePadState gamepad, prevGamepad;
        bool isControllerConnected = false;

        string[] name = new string[15];
        int[] deaths =  new int[15];
        int[] points = new int[15];
        string[] wave = new string[15];

        /// <summary>
        /// Static, so every Score instance shares the same connection object and the same last
        /// fetched table.
        /// </summary>
        static HighscoreDB HighscoreList = new HighscoreDB();
        static string tableName = "BertilTable";
        /// <summary>
        /// Read when the object is created, so Core.instance must already exist by then; Update
        /// refreshes it each frame.
        /// </summary>
        Player bertil = Core.instance.GetBertil();
        static HighscoreTable HSTable;

        public void Init()
        {
            
            // After this call, name, points and wave are the table's own arrays, so edits made
            // through checkHighscore change the table too; deaths is left as it was.
            HSTable = HighscoreList.getScores(tableName, "1", 15);
            name = HSTable.GetNames();
            points = HSTable.GetScores();
            wave = HSTable.GetInfo();
        }

        /// <summary>
        /// Posts the entry and then re-fetches the whole list, so the display shows the server's
        /// order rather than a local insert.
        /// </summary>
        public void Send(string name, int points, string wave)
        {
            HighscoreList.sendScore(tableName, "1", name, wave, points);

            Init();
        }

        public void LoadFile(string filename)
        {
            using (StreamReader read = new StreamReader("Content/Material/" + filename))
            {
                // At most one flag is set at a time; the header that sets it also triggers reading
                // the next 15 lines in the same pass.
                bool Name = false, Score = false, Deaths = false, Wave = false;
                while (!read.EndOfStream)
                {
                    // Blank lines are skipped only between sections; inside a section every line
                    // is consumed as data.
                    string ReadLine = read.ReadLine().Trim();

                    if (string.IsNullOrEmpty(ReadLine))
                    {
                        continue;
                    }
                    if (ReadLine.Contains("[Name]"))
                    {
                        Name = true;
                        Score = false;
                        Deaths = false;
                        Wave = false;
                    }
                    else if (ReadLine.Contains("[Score]"))
                    {
                        Name = false;
                        Score = true;
                        Deaths = false;
                        Wave = false;
                    }
                    else if (ReadLine.Contains("[Deaths]"))
                    {
                        Name = false;
                        Score = false;
                        Deaths = true;
                        Wave = false;
                    }
                    else if (ReadLine.Contains("[Wave]"))
                    {
                        Name = false;
                        Score = false;
                        Deaths = false;
                        Wave = true;
                    }

                    if (Name == true)
                    {
                        for (int i = 0; i < name.Length; i++)
                        {
                            name[i] = read.ReadLine().Trim();
                        }

                        Name = false;
                    }
                    else if (Score == true)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            // Each section must be followed by exactly 15 lines; a score or death
                            // line that is not an integer makes int.Parse throw.
                            points[i] = int.Parse(read.ReadLine().Trim());
                        }
                        Score = false;
                    }
                    else if (Deaths == true)
                    {
                        for (int i = 0; i < deaths.Length; i++)
                        {
                            deaths[i] = int.Parse(read.ReadLine().Trim());
                        }

                        Deaths = false;
                    }
                    else if (Wave == true)
                    {
                        for (int i = 0; i < wave.Length; i++)
                        {
                            wave[i] = read.ReadLine().Trim();
                        }

                        Wave = false;
                    }
                }
            }
        }

        public void SaveFile(string filename)
        {
            // Writes the sections as Name, Score, Wave, Deaths; LoadFile accepts them in any order
            // because it matches headers.
            using (StreamWriter write = new StreamWriter("Content/Material/" + filename))
            {
                write.WriteLine("[Name]");
                for (int i = 0; i < name.Length; i++)
                {
                    write.WriteLine(name[i]);
                }

                write.WriteLine("[Score]");
                for (int i = 0; i < points.Length; i++)
                {
                    write.WriteLine(points[i]);
                }

                write.WriteLine("[Wave]");
                for (int i = 0; i < wave.Length; i++)
                {
                    write.WriteLine(wave[i]);
                }

                write.WriteLine("[Deaths]");
                for (int i = 0; i < deaths.Length; i++)
                {
                    write.WriteLine(deaths[i]);
                }
            }
        }


        /// <summary>
        /// Inserts the player's score before the first entry it beats, shifting lower rows down one
        /// place and dropping the last. For example, with points 100, 80, 60 and a score of 90, i
        /// is 1, indexes 14..2 take the row above, and 90 lands at index 1.
        /// </summary>
        public void checkHighscore()
        {
            int check = name.Length;
            for (int i = 0; i < check; i++)
            {
                if (Core.instance.GetBertil().Score > points[i])
                {
                    for (int z = check - 1; z >= i; z--)
                    {
                        // When i is 0, z reaches 0 and index 0 has no row above it, so it is
                        // skipped and simply overwritten below.
                        if (z != 0)
                        {
                            points[z] = points[z - 1];
                            name[z] = name[z - 1];
                            wave[z] = wave[z - 1];
                            deaths[z] = deaths[z - 1];
                        }
                    }

                    points[i] = Core.instance.GetBertil().Score;
                    name[i] = Core.instance.text;
                    wave[i] = Core.instance.GetBertil().Wave.ToString();
                    // The death count for a new entry is always recorded as 1.
                    deaths[i] = 1;
                    break;
                }
            }
        }
        
        /// <summary>
        /// True only on the frame a button is released: up now but down in the previous state.
        /// </summary>
        public bool CheckGamepad(Buttons buttons)
        {
            return (gamepad.IsButtonUp(buttons) && prevGamepad.IsButtonDown(buttons));
        }
        public bool CheckKeyboard(Keys key)
        {
            return (keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key));
        }

        public void Update(GameTime gameTime)
        {
            keyboard = Keyboard.GetState();
            gamepad = GamePad.GetState(PlayerIndex.One);
            bertil = Core.instance.GetBertil();
            isControllerConnected = gamepad.IsConnected;


            // Any of these releases returns to the main menu, but not while a name is being typed.
            if (CheckKeyboard(Keys.Escape) || CheckGamepad(Buttons.Start) || CheckGamepad(Buttons.B) || CheckGamepad(Buttons.Back))
            {
                if (Core.instance.TypeInName == false)
                    Core.gamestate = Core.GameState.Main;
            }

            prevKeyboard = keyboard;
            prevGamepad = gamepad;
        }

        public virtual void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Core.instance.HighscoreBackground,
                new Vector2(Settings.ScreenWidth / 2 - Core.instance.HighscoreBackground.Width / 2, Settings.ScreenHeigth / 2 - Core.instance.HighscoreBackground.Height / 2), Color.White);

            for(int i = 0; i < points.Length; i++)
            {
                // Rows step down by line spacing plus 6 px from y = 87; with a spacing of 20, row
                // 2 sits at 87 + 26 * 2 = 139. The x values fix the name, score and wave columns.
                spriteBatch.DrawString(Core.Scorefont, name[i], new Vector2(338, 87 + (Core.Scorefont.LineSpacing + 6) * i), Color.White);
                spriteBatch.DrawString(Core.Scorefont, points[i].ToString(), new Vector2(565, 87 + (Core.Scorefont.LineSpacing + 6) * i), Color.White);
                spriteBatch.DrawString(Core.Scorefont, wave[i], new Vector2(865, 87 + (Core.Scorefont.LineSpacing + 6) * i), Color.White);
            }
            // The back-button prompt shows ESC for keyboard or B when a pad was connected at the
            // last Update.
            if (isControllerConnected == false)
            {
                spriteBatch.Draw(Core.instance.ESC, new Vector2(5, 670), Color.White);
            }
            if (isControllerConnected == true)
            {
                spriteBatch.Draw(Core.instance.B, new Vector2(5, 670), Color.White);
            }
        }
    }
}
