// Stand-in for the records behind Mediachase.IBN.Business, the business layer of a larger program:
// projects, tasks and to-dos kept in memory, each a table of fields by name.
using System;
using System.Collections;
using System.Reflection;

namespace Mediachase.IBN.Business
{
	/// <summary>
	/// How a category call changes a list.
	/// </summary>
	public enum ListAction
	{
		Add,
		Remove,
		Set
	}

	/// <summary>
	/// The records of one kind by id. Ids start at 1 and are not reused.
	/// </summary>
	public class Records
	{
		public static readonly Records Projects = new Records();
		public static readonly Records Tasks = new Records();
		public static readonly Records ToDos = new Records();

		private Hashtable _records = Hashtable.Synchronized(new Hashtable());
		private int _lastId;

		/// <summary>
		/// The fields of a record, or null when there is none with this id.
		/// </summary>
		public Hashtable this[int id]
		{
			get { return (Hashtable)_records[id]; }
		}

		/// <summary>
		/// A new record with the properties of fields, by their names.
		/// </summary>
		internal int Create(object fields)
		{
			int id = System.Threading.Interlocked.Increment(ref _lastId);
			_records[id] = Hashtable.Synchronized(new Hashtable());
			Update(id, fields);
			return id;
		}

		/// <summary>
		/// Sets the fields given on an existing record; the others stay as they are.
		/// </summary>
		internal void Update(int id, object fields)
		{
			Hashtable record = Get(id);
			foreach (PropertyInfo p in fields.GetType().GetProperties())
				record[p.Name] = p.GetValue(fields, null);
		}

		internal void Delete(int id)
		{
			Get(id);
			_records.Remove(id);
		}

		/// <summary>
		/// Adds the items that are not in the list yet, removes them, or makes them the list.
		/// </summary>
		internal void UpdateList(ListAction action, int id, string name, ArrayList items)
		{
			Hashtable record = Get(id);
			ArrayList list = (action == ListAction.Set || record[name] == null) ? new ArrayList() : (ArrayList)record[name];
			foreach (object item in items)
			{
				if (action == ListAction.Remove)
					list.Remove(item);
				else if (!list.Contains(item))
					list.Add(item);
			}
			record[name] = list;
		}

		private Hashtable Get(int id)
		{
			Hashtable record = this[id];
			if (record == null)
				throw new ArgumentException("There is no record with this id.", "id");
			return record;
		}
	}
}
