using System.Collections;

namespace Mediachase.Ibn
{
	#region DeepElementList
	/// <summary>
	/// Represents a deep element list
	/// </summary>
	public class DeepElementList
		: CollectionBase
	{
		#region DeepElementList()
		/// <summary>
		/// Initializes a new instance of the <see cref="DeepElementList"/> class.
		/// </summary>
		public DeepElementList()
		{
		}
		#endregion

		#region AddRange(params DeepElement[] items)
		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <param name="items">The items.</param>
		public void AddRange(params DeepElement[] items)
		{
			// Items are added in array order. A null array throws here.
			foreach(DeepElement item in items)
			{
				Add(item);
			}
		}
		#endregion

		#region Add(DeepElement item)
		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public int Add(DeepElement item)
		{
			// No duplicate check, so two elements may share a table name.
			return List.Add(item);
		}
		#endregion

		#region Insert(int index, DeepElement item)
		/// <summary>
		/// Inserts the item at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, DeepElement item)
		{
			List.Insert(index, item);
		}
		#endregion

		#region this[int index] { get; }
		/// <summary>
		/// Gets the <see cref="DeepElement"/> at the specified index.
		/// </summary>
		public DeepElement this[int index]
		{
			get
			{
				return (DeepElement)List[index];
			}
		}
		#endregion

		#region this[string tableName] { get; }
		/// <summary>
		/// Gets the <see cref="DeepElement"/> with the specified table name.
		/// </summary>
		public DeepElement this[string tableName]
		{
			get
			{
				// Linear scan comparing names case-insensitively under the current culture. The
				// first match wins, so later elements with the same name are never returned.
				foreach (DeepElement de in List)
				{
					if (string.Compare(de.TableName, tableName, true) == 0)
						return de;
				}

				// Null, not an exception, when no name matches.
				return null;
			}
		}
		#endregion

		#region Contains(string tableName)
		/// <summary>
		/// Determines whether the list contains an element with the specified table name.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <returns>
		/// 	<c>true</c> if an element with the specified table name exists; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(string tableName)
		{
			// Matches by name ignoring case, unlike Contains(DeepElement), which looks for the
			// item itself.
			return this[tableName] != null;
		}
		#endregion

		#region Remove(DeepElement item)
		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Remove(DeepElement item)
		{
			List.Remove(item);
		}
		#endregion

		#region Contains(DeepElement item)
		/// <summary>
		/// Determines whether the list contains the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// 	<c>true</c> if the list contains the specified item; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(DeepElement item)
		{
			// DeepElement does not override Equals, so this finds the same instance only. An
			// element with equal values does not match.
			return List.Contains(item);
		}
		#endregion

		#region IndexOf(DeepElement item)
		/// <summary>
		/// Returns the index of the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public int IndexOf(DeepElement item)
		{
			return List.IndexOf(item);
		}
		#endregion
	} 
	#endregion
}
