using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LocalModels
{
	/// <summary>
	/// A row of a table: its fields are filled by the column of the same name.
	/// </summary>
	public abstract class BeanBuilder
	{
		public void Build (string[] columns, string[] cells)
		{
			for (int i = 0; i < columns.Length && i < cells.Length; i++) {
				FieldInfo field = GetType ().GetField (columns [i]);
				if (field != null) {
					field.SetValue (this, Convert.ChangeType (cells [i], field.FieldType));
				}
			}
		}
	}

	/// <summary>
	/// A table read from Resources/Tables/(bean name): a tab-separated text whose first line names
	/// the columns. Each row is built by GetBuilder and keyed by GetBeanKey.
	/// </summary>
	public abstract class LocalModel<TBean, TKey> where TBean : BeanBuilder
	{
		Dictionary<TKey, TBean> m_beans;
		List<TBean> m_all;

		protected abstract BeanBuilder GetBuilder ();

		protected abstract TKey GetBeanKey (TBean bean);

		void Load ()
		{
			if (m_all != null) {
				return;
			}
			m_beans = new Dictionary<TKey, TBean> ();
			m_all = new List<TBean> ();
			string[] lines = ResourcesManager.Load<TextAsset> ("Tables/" + typeof (TBean).Name).text.Replace ("\r", "").Split ('\n');
			string[] columns = lines [0].Split ('\t');
			for (int i = 1; i < lines.Length; i++) {
				if (lines [i] == string.Empty) {
					continue;
				}
				BeanBuilder builder = GetBuilder ();
				builder.Build (columns, lines [i].Split ('\t'));
				TBean bean = (TBean)builder;
				m_beans [GetBeanKey (bean)] = bean;
				m_all.Add (bean);
			}
		}

		/// <summary>Null when no row has that key.</summary>
		public TBean GetElementById (TKey id)
		{
			Load ();
			TBean bean;
			m_beans.TryGetValue (id, out bean);
			return bean;
		}

		public IList<TBean> GetAllElement ()
		{
			Load ();
			return m_all;
		}
	}
}
