using System;
using System.Text.RegularExpressions;

namespace Mediachase.Ibn
{
	/// <summary>
	/// One filter of a data set request: a field, a comparison and a value.
	/// </summary>
	public class FilterElement
	{
		private string _source;
		private FilterType _type;
		private string _value;

		private static Regex _reFilter = new Regex(@"^(?<field>[\w\.\[\]]+)\s*(?<type>is\s+not\s+null|is\s+null|in|like|<>|!=|<=|>=|=|<|>)\s*(?<value>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		public FilterElement()
		{
		}

		public FilterElement(string source, FilterType type, string value)
		{
			_source = source;
			_type = type;
			_value = value;
		}

		/// <summary>
		/// Gets or sets the field that is compared.
		/// </summary>
		public string Source
		{
			get { return _source; }
			set { _source = value; }
		}

		/// <summary>
		/// Gets or sets the comparison.
		/// </summary>
		public FilterType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Gets or sets the value: the text inside the quotes of a quoted value, the list inside
		/// the parentheses of In, and null for IsNull and IsNotNull.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Parses texts such as "A=1", "B in (1,2)", "C like 'x,y'", "D is null" or "E &lt;&gt; 2".
		/// </summary>
		public static FilterElement Parse(string filter)
		{
			Match m = _reFilter.Match(filter.Trim());
			if (!m.Success)
				throw new ArgumentException("Invalid argument!", "Filter value");

			FilterElement fe = new FilterElement();
			fe.Source = m.Groups["field"].Value;
			string value = m.Groups["value"].Value.Trim();
			switch (Regex.Replace(m.Groups["type"].Value.ToLower(), @"\s+", " "))
			{
				case "=": fe.Type = FilterType.Equal; break;
				case "<>":
				case "!=": fe.Type = FilterType.NotEqual; break;
				case "<": fe.Type = FilterType.Less; break;
				case "<=": fe.Type = FilterType.LessOrEqual; break;
				case ">": fe.Type = FilterType.Great; break;
				case ">=": fe.Type = FilterType.GreatOrEqual; break;
				case "like": fe.Type = FilterType.Like; break;
				case "in":
					fe.Type = FilterType.In;
					if (!(value.StartsWith("(") && value.EndsWith(")")))
						throw new ArgumentException("Invalid argument!", "Filter value");
					value = value.Substring(1, value.Length - 2).Trim();
					break;
				case "is null": fe.Type = FilterType.IsNull; break;
				case "is not null": fe.Type = FilterType.IsNotNull; break;
			}

			if (fe.Type == FilterType.IsNull || fe.Type == FilterType.IsNotNull)
			{
				if (value.Length > 0)
					throw new ArgumentException("Invalid argument!", "Filter value");
				value = null;
			}
			else if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
				value = value.Substring(1, value.Length - 2);
			else if (value.Length == 0)
				throw new ArgumentException("Invalid argument!", "Filter value");

			fe.Value = value;
			return fe;
		}
	}
}
