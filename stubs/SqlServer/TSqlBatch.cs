// Stand-in for SQL Server (not part of the library): turns the T-SQL that the library sends into SQLite's and runs it.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
namespace Elvetra.IOT3.SqlServer
{
    /// <summary>
    /// 逐条执行一个T-SQL批: DECLARE/SET/IF/SELECT @v= 在此处理, 其余语句转为SQLite语句执行
    /// </summary>
    public class TSqlBatch
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*('(?:[^']|'')*'|\[[^\]]*\]|@{0,2}[\w#$.]+|[<>!]=|<>|\S)");
        private static readonly string[] StatementWords = { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "CREATE" };
        private readonly SqliteConnection connection;
        private readonly Dictionary<string, object> variables;//参数及DECLARE的变量

        public TSqlBatch(SqliteConnection connection, Dictionary<string, object> parameters)
        {
            this.connection = connection;
            this.variables = parameters;
        }

        /// <summary>
        /// 执行批中的每条语句, 每条SQLite语句的结果交给onResult(reader, 首个关键字)
        /// </summary>
        public void Execute(string sql, Action<SqliteDataReader, string> onResult)
        {
            bool skip = false;
            foreach (List<string> statement in Split(sql))
            {
                string verb = Word(statement, 0).ToUpperInvariant();
                if (skip)
                {
                    skip = false;
                }
                else if (verb == "IF")
                {
                    // A false IF skips only the one statement that follows. BEGIN…END and ELSE get
                    // no handling here, whereas SQL Server treats them as a block and an
                    // alternative branch.
                    skip = Convert.ToInt64(Scalar("SELECT CASE WHEN " + Translate(statement.GetRange(1, statement.Count - 1)) + " THEN 1 ELSE 0 END")) == 0;
                }
                else if (verb == "DECLARE")
                {
                    int depth = 0, start = 1;
                    for (int i = 1; i <= statement.Count; i++)
                    {
                        string word = Word(statement, i);
                        depth += word == "(" ? 1 : word == ")" ? -1 : 0;
                        if (i == statement.Count || (word == "," && depth == 0))
                        {
                            int assign = statement.FindIndex(start, i - start, t => t.Trim() == "=");
                            // The declared type is ignored, so the variable keeps whatever
                            // SQLite's SELECT returns. SQL Server instead converts the value to
                            // the declared type.
                            variables[Word(statement, start)] = assign < 0 ? null : Scalar("SELECT " + Translate(statement.GetRange(assign + 1, i - assign - 1)));
                            start = i + 1;
                        }
                    }
                }
                else if (verb == "SET")
                {
                    variables[Word(statement, 1)] = Scalar("SELECT " + Translate(statement.GetRange(3, statement.Count - 3)));
                }
                else
                {
                    string limit = "";
                    if (verb == "SELECT" && Word(statement, 1).ToUpperInvariant() == "TOP")
                    {
                        limit = " LIMIT " + Word(statement, 2);
                        statement.RemoveRange(1, 2);
                    }
                    string target = null;
                    if (verb == "SELECT" && Word(statement, 1).StartsWith("@") && Word(statement, 2) == "=")
                    {
                        target = Word(statement, 1);
                        statement.RemoveRange(1, 2);
                    }
                    using (SqliteDataReader reader = Command(Translate(statement) + limit).ExecuteReader())
                    {
                        if (target == null)
                        {
                            onResult(reader, verb);
                        }
                        else if (reader.Read())
                        {
                            variables[target] = reader.IsDBNull(0) ? null : reader.GetValue(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 按分号及语句开头的关键字(括号外)分成语句; UPDATE中的SET不分
        /// </summary>
        private static List<List<string>> Split(string sql)
        {
            List<List<string>> statements = new List<List<string>>();
            List<string> current = new List<string>();
            int depth = 0;
            foreach (Match match in TokenPattern.Matches(sql))
            {
                string word = match.Groups[1].Value.ToUpperInvariant();
                bool starts = depth == 0 && Array.IndexOf(StatementWords, word) >= 0 && !(word == "SET" && Word(current, 0).ToUpperInvariant() == "UPDATE");
                if ((word == ";" && depth == 0) || (starts && current.Count > 0))
                {
                    if (current.Count > 0) statements.Add(current);
                    current = new List<string>();
                }
                depth += word == "(" ? 1 : word == ")" ? -1 : 0;
                if (word != ";" || depth != 0) current.Add(match.Value);
            }
            if (current.Count > 0) statements.Add(current);
            return statements;
        }

        /// <summary>
        /// T-SQL转SQLite: [名称], 字符串的+, len(), @@IDENTITY, int IDENTITY(1,1), (max)
        /// </summary>
        private string Translate(List<string> tokens)
        {
            StringBuilder sql = new StringBuilder();
            for (int i = 0; i < tokens.Count; i++)
            {
                string word = Word(tokens, i);
                string upper = word.ToUpperInvariant();
                sql.Append(tokens[i], 0, tokens[i].Length - word.Length);
                if (word.StartsWith("["))
                {
                    word = "\"" + word.Substring(1, word.Length - 2) + "\"";
                }
                else if (upper == "LEN" && Word(tokens, i + 1) == "(")
                {
                    word = "length";
                }
                else if (upper == "@@IDENTITY")
                {
                    word = "last_insert_rowid()";
                }
                else if (word == "+" && (IsText(Word(tokens, i - 1)) || IsText(Word(tokens, i + 1))))
                {
                    // In this stub, + becomes concatenation only when a neighbouring token is a
                    // quoted literal or a string-valued variable. Two text columns joined with +
                    // therefore stay numeric addition in SQLite, while SQL Server concatenates
                    // them.
                    word = "||";
                }
                sql.Append(word);
            }
            string text = Regex.Replace(sql.ToString(), @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            return Regex.Replace(text, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
        }

        private bool IsText(string word)
        {
            object value;
            return word.StartsWith("'") || (variables.TryGetValue(word, out value) && value is string);
        }

        private object Scalar(string sql)
        {
            object value = Command(sql).ExecuteScalar();
            return value == DBNull.Value ? null : value;
        }

        private SqliteCommand Command(string sql)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (KeyValuePair<string, object> variable in variables)
            {
                command.Parameters.AddWithValue(variable.Key, variable.Value ?? DBNull.Value);
            }
            return command;
        }

        private static string Word(List<string> tokens, int index)
        {
            return index >= 0 && index < tokens.Count ? tokens[index].Trim() : "";
        }
    }
}
