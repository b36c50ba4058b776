using System.Collections;

namespace Mediachase.Ibn
{
	/// <summary>
	/// The filters of a <see cref="DataSetBuilderParams"/>, in the order given.
	/// </summary>
	public class FilterElementList : CollectionBase
	{
		public int Add(FilterElement item)
		{
			return List.Add(item);
		}

		public FilterElement this[int index]
		{
			get
			{
				return (FilterElement)List[index];
			}
		}
	}
}
