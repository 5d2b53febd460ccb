/*
 * Reads and writes property-list files through Claunia.PropertyList, converting between its NS
 * types and Hashtable and ArrayList trees. Loading merges the root dictionary's keys into the
 * given table, overwriting equal keys and keeping the rest.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

public class PListSerializer
{
	public static void LoadPlistFromFile(string path, Hashtable table)
	{
		Fill((NSDictionary)PropertyListParser.Parse(path), table);
	}

	public static void SavePlistToFile(string path, Hashtable table)
	{
		PropertyListParser.SaveAsXml(ToNS(table), new FileInfo(path));
	}

	static void Fill(NSDictionary dict, Hashtable table)
	{
		foreach (KeyValuePair<string, NSObject> e in dict)
			table[e.Key] = FromNS(e.Value);
	}

	static object FromNS(NSObject o)
	{
		if (o is NSDictionary)
		{
			Hashtable h = new Hashtable();
			Fill((NSDictionary)o, h);
			return h;
		}
		if (o is NSArray)
		{
			ArrayList list = new ArrayList();
			foreach (NSObject item in (NSArray)o)
				list.Add(FromNS(item));
			return list;
		}
		// Numbers come back as bool, int or float, checked in that order, so a real number is
		// narrowed to float.
		NSNumber n = o as NSNumber;
		if (n != null)
		{
			if (n.isBoolean()) return n.ToBool();
			if (n.isInteger()) return n.ToInt();
			return n.floatValue();
		}
		return ((NSString)o).Content;
	}

	static NSObject ToNS(object v)
	{
		if (v is Hashtable)
		{
			NSDictionary dict = new NSDictionary();
			foreach (DictionaryEntry e in (Hashtable)v)
				dict.Add((string)e.Key, ToNS(e.Value));
			return dict;
		}
		if (v is ArrayList)
		{
			NSArray array = new NSArray(((ArrayList)v).Count);
			foreach (object item in (ArrayList)v)
				array.Add(ToNS(item));
			return array;
		}
		// Writing mirrors reading: int, float, double and bool become NSNumber and anything else
		// is cast to string, so Player's float scores and int levels come back as the types its
		// Load casts to.
		if (v is int) return new NSNumber((int)v);
		if (v is float) return new NSNumber((float)v);
		if (v is double) return new NSNumber((double)v);
		if (v is bool) return new NSNumber((bool)v);
		return new NSString((string)v);
	}
}
