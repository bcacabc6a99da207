/*
 * A Hashtable whose Keys property lists the keys in the order Add received them, kept in a side
 * list next to the base table.
 */
using System;
using System.Collections;

namespace Share
{
	/// <summary>
	/// 按加入顺序列出键的 Hashtable
	/// </summary>
	public class HashtableNoSort : Hashtable
	{
		/// <summary>
		/// base.Add runs first, so a duplicate key throws before it is recorded twice.
		/// </summary>
		private ArrayList keys = new ArrayList();

		public HashtableNoSort(IEqualityComparer equalityComparer) : base(equalityComparer)
		{
		}
		/// <summary>
		/// 加入键值,并记下键的顺序
		/// </summary>
		public override void Add(object key, object value)
		{
			base.Add(key, value);
			keys.Add(key);
		}
		/// <summary>
		/// 按加入顺序的键
		/// </summary>
		public override ICollection Keys
		{
			get {return ArrayList.ReadOnly(keys);}
		}
	}
}
