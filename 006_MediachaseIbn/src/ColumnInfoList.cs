using System.Collections;

namespace Mediachase.Ibn
{
	/// <summary>
	/// The columns of a <see cref="DataTableInfo"/>, in order.
	/// </summary>
	public class ColumnInfoList : CollectionBase
	{
		public void AddRange(params ColumnInfo[] items)
		{
			foreach (ColumnInfo item in items)
			{
				Add(item);
			}
		}

		public int Add(ColumnInfo item)
		{
			return List.Add(item);
		}

		public ColumnInfo this[int index]
		{
			get
			{
				return (ColumnInfo)List[index];
			}
		}
	}
}
