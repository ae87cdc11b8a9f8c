// Stand-in for SQL Server: SQL Server cannot be had here, so PostgreSQL takes its place.
// The program's T-SQL text goes in and PostgreSQL text comes out, by the rewrites below only;
// the functions and operators T-SQL has and PostgreSQL lacks are in compat.sql beside this file.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	public static class TSql
	{
		const RegexOptions I = RegexOptions.IgnoreCase;

		/// <summary>T-SQL in, PostgreSQL out.</summary>
		public static string ToPostgres(string sql)
		{
			List<string> literals = new List<string>();
			// String literals are set aside first, so that no rewrite reaches into them.
			string s = Regex.Replace(sql, @"N?'(?:[^']|'')*'", m =>
			{
				literals.Add(m.Value.StartsWith("N") ? m.Value.Substring(1) : m.Value);
				return "\u0001" + (literals.Count - 1) + "\u0002";
			});
			s = Regex.Replace(s, @"\[([^\]\u0001]+)\]", m => Regex.IsMatch(m.Groups[1].Value, @"^\w+$") ? m.Groups[1].Value : "\"" + m.Groups[1].Value.ToLower() + "\"");
			// A column alias given as a string ("as '客户编号'") becomes a quoted name.
			s = Regex.Replace(s, @"\bas\s+\u0001(\d+)\u0002", m => "as " + QuotedName(literals[int.Parse(m.Groups[1].Value)]), I);
			s = Regex.Replace(s, @"^\s*exec(?:ute)?\s+([\w.]+)\s*(.*?)\s*;?\s*$", "select * from $1($2)", I | RegexOptions.Singleline);
			// A procedure named first in a batch runs without EXEC (the program's procedures are named sp_...).
			s = Regex.Replace(s, @"^\s*((?:dbo\.)?sp_\w+)\b\s*(.*?)\s*;?\s*$", "select * from $1($2)", I | RegexOptions.Singleline);
			s = Regex.Replace(s, @"\bdelete\s+(?!from\b)([\w.]+)", "delete from $1", I);
			s = Regex.Replace(s, @"\binsert\s+(?!into\b)([\w.]+)", "insert into $1", I);
			s = Regex.Replace(s, @"@@identity\b", "lastval()", I);
			// Log upkeep: the log is PostgreSQL's write-ahead log, which a checkpoint frees; shrinking a file is a vacuum.
			s = Regex.Replace(s, @"^\s*backup\s+log\s+\w+\s+with\s+no_log\s*$", "checkpoint", I);
			s = Regex.Replace(s, @"^\s*dbcc\s+shrinkfile\s*\([^)]*\)\s*$", "vacuum", I);
			s = Regex.Replace(s, @"\b(datepart|datename|dateadd|datediff)\s*\(\s*([a-z]+)\s*,", "$1('$2',", I);
			s = Top(s);
			s = Convert(s);
			s = Aliases(s);
			return Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
		}

		// The text of a string literal ('a''b') as a quoted name ("a'b").
		static string QuotedName(string literal)
		{
			return "\"" + literal.Substring(1, literal.Length - 2).Replace("''", "'").Replace("\"", "\"\"") + "\"";
		}

		// convert(type, x) becomes cast(x as type).
		static string Convert(string s)
		{
			Match m;
			while ((m = Regex.Match(s, @"\bconvert\s*\(", I)).Success)
			{
				int start = m.Index + m.Length, comma, end = Close(s, start, out comma);
				s = s.Substring(0, m.Index) + "cast(" + s.Substring(comma + 1, end - comma - 1).Trim() + " as "
					+ s.Substring(start, comma - start).Trim() + s.Substring(end);
			}
			return s;
		}

		// A select list's "name = expression" becomes "expression as name" (names in Chinese too: 工作单号=sGZDBH).
		static string Aliases(string s)
		{
			Regex select = new Regex(@"\bselect\b", I);
			for (Match m = select.Match(s); m.Success; m = select.Match(s, m.Index + 6))
			{
				int start = m.Index + m.Length, depth = 0, i = start;
				List<string> items = new List<string>();
				for (int item = start; ; i++)
				{
					bool end = i == s.Length || (depth == 0 && Regex.IsMatch(s.Substring(i), @"^from\b", I) && !char.IsLetterOrDigit(s[i - 1]));
					if (end || (s[i] == ',' && depth == 0))
					{
						items.Add(Regex.Replace(s.Substring(item, i - item), @"^(\s*)([A-Za-z_\p{Lo}]\w*)\s*=(?!=)\s*(.*?)(\s*)$", "$1$3 as $2$4", RegexOptions.Singleline));
						item = i + 1;
						if (end) break;
					}
					else if (s[i] == '(') depth++;
					else if (s[i] == ')' && --depth < 0) { items.Add(s.Substring(item, i - item)); break; }
				}
				s = s.Substring(0, start) + string.Join(",", items) + s.Substring(i);
			}
			return s;
		}

		// "select top n ..." becomes "select ... limit n", the limit closing the query that holds it.
		static string Top(string s)
		{
			Match m;
			while ((m = Regex.Match(s, @"\btop\s+(\d+)\s", I)).Success)
			{
				int comma, end = Close(s, m.Index + m.Length, out comma);
				string tail = s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd().TrimEnd(';');
				s = s.Substring(0, m.Index) + tail + " limit " + m.Groups[1].Value + s.Substring(end);
			}
			return s;
		}

		// Where the parenthesis open before "from" closes (the end when none does), and its first comma.
		static int Close(string s, int from, out int comma)
		{
			int depth = 0;
			comma = -1;
			for (int i = from; i < s.Length; i++)
			{
				if (s[i] == '(') depth++;
				else if (s[i] == ',' && depth == 0 && comma < 0) comma = i;
				else if (s[i] == ')' && depth-- == 0) return i;
			}
			return s.Length;
		}
	}
}
