/*
 * Turns each CSV under Tables into a file under Resources/Table, working in ordinal name order.
 * For each file, Main finds a row type of the same name, matches each header cell to a field by
 * its Description attribute, and parses each later row through ReadCsv and Parse into a List of
 * that type. The list is serialized with protobuf-net and passed through Zlib.Compress. A missing
 * type, an unmatched column or a row with the wrong cell count ends with exit code 1, and files
 * already written stay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using ProtoBuf;

// 导表: Tables/<Row>.csv -> Resources/Table/<Row>.bytes
// 表头为字段的 Description, 数组单元格用 | 分隔
public static class Program
{
	public static int Main(string[] args)
	{
		string root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
		// Row types are looked up in the assembly that holds Zlib, first by bare name and then
		// under Client.Table.
		Assembly game = typeof(Zlib).Assembly;
		string outDir = Path.Combine(root, "Resources", "Table");
		Directory.CreateDirectory(outDir);

		string[] files = Directory.GetFiles(Path.Combine(root, "Tables"), "*.csv");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Type type = game.GetType(name) ?? game.GetType("Client.Table." + name);
			if (type == null)
			{
				Console.Error.WriteLine("{0}: 找不到行类型", name);
				return 1;
			}

			List<string[]> lines = ReadCsv(file);
			// The first non-empty line is the header; a file with no such line throws here.
			string[] header = lines[0];
			FieldInfo[] fields = new FieldInfo[header.Length];
			for (int i = 0; i < header.Length; i++)
			{
				// Only public instance fields are searched. If two share a description, the last
				// one in GetFields order wins.
				foreach (FieldInfo field in type.GetFields())
				{
					DescriptionAttribute desc = field.GetCustomAttribute<DescriptionAttribute>();
					if (desc != null && desc.Description == header[i])
						fields[i] = field;
				}
				if (fields[i] == null)
				{
					Console.Error.WriteLine("{0}: 找不到列[{1}]", name, header[i]);
					return 1;
				}
			}

			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
			for (int row = 1; row < lines.Count; row++)
			{
				if (lines[row].Length != header.Length)
				{
					Console.Error.WriteLine("{0}: 第{1}行列数不对", name, row + 1);
					return 1;
				}
				object item = Activator.CreateInstance(type);
				for (int i = 0; i < header.Length; i++)
					fields[i].SetValue(item, Parse(fields[i].FieldType, lines[row][i]));
				list.Add(item);
			}

			MemoryStream stream = new MemoryStream();
			// MakeGenericMethodParameter selects the Serialize<T>(Stream, T) overload, which is
			// then closed over the runtime List<T> type.
			MethodInfo serialize = typeof(Serializer).GetMethod("Serialize", new Type[] { typeof(Stream), Type.MakeGenericMethodParameter(0) });
			serialize.MakeGenericMethod(list.GetType()).Invoke(null, new object[] { stream, list });
			File.WriteAllBytes(Path.Combine(outDir, name + ".bytes"), Zlib.Compress(stream.ToArray()));
			Console.WriteLine("{0}: {1}", name, list.Count);
		}
		return 0;
	}

	/// <summary>
	/// An empty cell gives an empty string, an empty int[] or the type's default, such as 0, and
	/// unsupported types only throw when the cell is not empty. "1|2|3" becomes {1, 2, 3}, and
	/// invariant culture keeps "1.5" valid on any machine locale.
	/// </summary>
	private static object Parse(Type type, string cell)
	{
		if (type == typeof(string))
			return cell;
		if (type == typeof(int[]))
		{
			if (cell.Length == 0)
				return new int[0];
			return Array.ConvertAll(cell.Split('|'), s => int.Parse(s, CultureInfo.InvariantCulture));
		}
		if (cell.Length == 0)
			return Activator.CreateInstance(type);
		if (type == typeof(int))
			return int.Parse(cell, CultureInfo.InvariantCulture);
		if (type == typeof(long))
			return long.Parse(cell, CultureInfo.InvariantCulture);
		if (type == typeof(float))
			return float.Parse(cell, CultureInfo.InvariantCulture);
		throw new NotSupportedException(type.Name);
	}

	// 每行一条记录; 含逗号的单元格用双引号括起, 引号内 "" 表示一个 "
	private static List<string[]> ReadCsv(string file)
	{
		List<string[]> lines = new List<string[]>();
		// Reading goes line by line, so a quoted cell cannot hold a line break.
		foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
		{
			if (line.Length == 0)
				continue;
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					// A doubled quote inside quotes adds one quote and skips the second, so "a""b"
					// reads as a"b.
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
						cell.Append(line[i++]);
					else if (c == '"')
						quoted = false;
					else
						cell.Append(c);
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					// Cells are not trimmed, and quote marks are dropped wherever they appear in a
					// cell.
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
					cell.Append(c);
			}
			// The last cell is added after the loop, so "a," gives two cells, the second empty.
			cells.Add(cell.ToString());
			lines.Add(cells.ToArray());
		}
		return lines;
	}
}
