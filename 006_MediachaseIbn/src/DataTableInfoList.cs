/*
 * Keeps the child tables of one DataTableInfo and makes each child point back at that owner as its
 * parent. CollectionBase insert and replace hooks call SetParentTable, so Add, Insert and AddRange
 * all set the parent link.
 */
using System;
using System.Collections;

namespace Mediachase.Ibn
{
	public class DataTableInfoList: CollectionBase 
	{
		private DataTableInfo _ownerTable;

		public DataTableInfoList(DataTableInfo owner)
		{
			_ownerTable = owner;
		}

		protected DataTableInfo OwnerTable
		{
			get
			{
				return _ownerTable;
			}
		}

		/// <summary>
		/// Each item goes through Add, so each one gets its parent set.
		/// </summary>
		public void AddRange(params DataTableInfo[] items)
		{
			foreach (DataTableInfo tii in items)
			{
				Add(tii);
			}
		}

		public int Add(DataTableInfo item)
		{
			return List.Add(item);
		}

		public void Insert(int index, DataTableInfo item)
		{
			List.Insert(index, item);
		}

		public DataTableInfo this[int index]
		{
			get
			{
				return (DataTableInfo)List[index];
			}
		}

		public void Remove(DataTableInfo item)
		{
			List.Remove(item);
		}

		public bool Contains(DataTableInfo item)
		{
			return List.Contains(item);
		}

		public int IndexOf(DataTableInfo item)
		{
			return List.IndexOf(item);
		}

		#region Overrides of CollectionBase
		/// <summary>
		/// Runs after every completed insert, which sets the added child's parent to the owner
		/// table.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((DataTableInfo)value).SetParentTable(OwnerTable);
		}
		/// <summary>
		/// When an entry is replaced, the outgoing child's parent link is cleared and the incoming
		/// child is linked to the owner.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			((DataTableInfo)oldValue).SetParentTable(null);
			((DataTableInfo)newValue).SetParentTable(OwnerTable);
		}
		#endregion
	}
}
